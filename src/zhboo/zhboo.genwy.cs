namespace zhboo
{
    #region Using Directives

    using Rebex;
    using Rebex.Net;
    using Rebex.Security.Cryptography;

    #endregion

    /// <summary>
    /// A store of TLS sessions keyed by session identifier.
    /// </summary>
    internal interface ITlsSessionStore
    {
        void Store(byte[] sessionId, Rebex.Net.TlsSession session);

        Rebex.Net.TlsSession Find(byte[] sessionId);
    }
}
