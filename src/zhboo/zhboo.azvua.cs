/*
 * Disposable cache of qzcim sessions. Callers can enumerate or count entries, look one up by a
 * tefal key, get the latest, add, remove or clear entries, and call Purge, which returns an int.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;
    using Rebex.Net;
    using Rebex.Security.Cryptography;

    #endregion

    /// <summary>
    /// A cache of TLS sessions.
    /// </summary>
    internal interface ITlsSessionCache : System.IDisposable
    {
        System.Collections.Generic.IEnumerable<qzcim> Sessions { get; }
        adbbb<qzcim> LatestSession { get; }
        int Count { get; }
        adbbb<qzcim> Find(tefal key);
        int Purge();
        bool Remove(tefal key);
        void Add(qzcim session);
        void Clear();
    }
}
