namespace zhboo
{
    #region Using Directives

    using Rebex;
    using Rebex.Net;
    using Rebex.Net.Tls13;

    #endregion

    /// <summary>
    /// A TLS session database that supports session resumption in TLS 1.3.
    /// </summary>
    internal interface ITls13SessionDatabase : tygel, ISessionDatabase, System.IDisposable
    {
        System.Collections.Concurrent.ConcurrentDictionary<System.Guid, xxcse> Sessions { get; }
    }
}
