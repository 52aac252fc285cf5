namespace zhboo
{
    internal interface IServerCertificateTarget
    {
        // Methods

        /// <summary>
        /// Sets the server certificate chain.
        /// </summary>
        void SetServerCertificate(xghck certificate);
    }
}
