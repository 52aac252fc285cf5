/*
 * Holds state shared by a TLS connection's handshake steps: a flag, the handshake summary, the key
 * exchange, the key schedule and a pending message, each with a public getter and setter. An
 * instance is passed to ijegk as its helpers, and disposing it disposes only the key exchange,
 * leaving the other values untouched.
 */
namespace galnovex
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using Rebex.Net;

    /// <summary>
    /// Helpers shared by a TLS connection.
    /// </summary>
    internal class ttstt : IDisposable
    {
        private bool flagValue;
        private buvtq<ekxze> handshakeSummary;
        private jsmof keyExchange;
        private rrxva.qdacc keySchedule;
        private yuvyt pendingMessage;
        public bool vzhdh
        {
            get { return this.flagValue; }
            set { this.flagValue = value; }
        }
        public buvtq<ekxze> hqcay
        {
            get { return this.handshakeSummary; }
            set { this.handshakeSummary = value; }
        }
        public jsmof bvayt
        {
            get { return this.keyExchange; }
            set { this.keyExchange = value; }
        }
        public rrxva.qdacc izigo
        {
            get { return this.keySchedule; }
            set { this.keySchedule = value; }
        }
        public yuvyt dyuco
        {
            get { return this.pendingMessage; }
            set { this.pendingMessage = value; }
        }
        public void Dispose()
        {
            // A null key exchange is skipped, so disposing before one is set does nothing.
            if (this.bvayt != null)
                this.bvayt.Dispose();
        }
    }
}
