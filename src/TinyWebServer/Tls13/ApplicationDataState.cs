/*
 * Represents the connected stage of the handshake, adding nothing beyond its base state.
 */
namespace TinyWebServer.Tls13
{
    internal class ApplicationDataState : HandshakeState
    {
        /// <summary>
        /// Passes the session ahead of the previous state, reversing this constructor's own
        /// parameter order.
        /// </summary>
        public ApplicationDataState(HandshakeContext context, HandshakeState previous, HandshakeSession session) : base(context, session, previous, StateKind.Connected)
        {
        }
    }
}
