/*
 * Defines the error the ddacc buffer raises when a read overruns its data or finds an invalid
 * length.
 */
namespace galnovex {
    /// <summary>
    /// Exception thrown when the buffer does not hold the expected data.
    /// </summary>
    internal class yybdb : System.InvalidOperationException {
        public yybdb(string message) : base(message) {
        }
    }
}
