namespace Rebex.Net
{
    /// <summary>
    /// Defines settings for TLS client socket.
    /// </summary>
    internal class TlsClientSettings
    {
        /// <summary>
        /// Plain storage with no checks; null is allowed for every setting.
        /// </summary>
        private string targetName;
        private Rebex.Security.Certificates.CertificateCollection clientCertificates;
        private string[] clientProtocols;

        /// <summary>
        /// Gets or sets server name.
        /// </summary>
        /// <value>
        /// Server name. 
        /// </value>
        public string TargetName
        {
            get { return this.targetName; }
            set { this.targetName = value; }
        }

        /// <summary>
        /// Gets or sets the client certificates that a sender should send to the recipient in response to a certificate request.
        /// </summary>
        /// <value>The client certificates to send.</value>
        public Rebex.Security.Certificates.CertificateCollection ClientCertificates
        {
            get { return this.clientCertificates; }
            set { this.clientCertificates = value; }
        }

        /// <summary>
        /// Gets or sets the client ALPN protocols. 
        /// </summary>
        /// <value>The client ALPN protocols or <see langword="null" /> (if not set).</value>
        internal string[] ClientProtocols
        {
            // Null means no ALPN protocols were set; the same array is stored and returned without
            // copying.
            get { return this.clientProtocols; }
            set { this.clientProtocols = value; }
        }
    }
}
