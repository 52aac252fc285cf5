/*
 * Defines the error ByteBuffer raises when a read overruns its data or finds an invalid length.
 */
namespace galnovex {
    /// <summary>
    /// Exception thrown when the buffer does not hold the expected data.
    /// </summary>
    internal class BufferException : System.InvalidOperationException {
        public BufferException(string message) : base(message) {
        }
    }
}
