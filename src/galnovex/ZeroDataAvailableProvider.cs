/*
 * Implements tkzyw by always reporting zero bytes available, returning one cached, already
 * completed Task<int> so that no task is allocated per call; necah returns a fixed name.
 */
using System.Threading.Tasks;

namespace galnovex
{
    internal class ZeroDataAvailableProvider : tkzyw
    {
        private const string debugName = "ZeroDataAvailableProvider";

        public static ZeroDataAvailableProvider Instance
        {
            get { return instance; }
        }

        public Task<int> duapl()
        {
            return zeroResult;
        }

        public string necah
        {
            get { return debugName; }
        }

        public ZeroDataAvailableProvider()
        {
        }

        private static readonly ZeroDataAvailableProvider instance = new ZeroDataAvailableProvider();

        /// <summary>
        /// Completed once at type initialization and shared by every caller of duapl.
        /// </summary>
        private static readonly Task<int> zeroResult = Task.FromResult(0);
    }
}
