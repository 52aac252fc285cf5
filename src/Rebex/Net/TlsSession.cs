/*
 * Keeps a process-wide cache of TLS sessions, keyed by a padding-stripped Base64 form of the
 * session id, so a later handshake can find a stored master secret, certificates, protocol and
 * cipher suite. ntrxb can first reserve a key with a placeholder, which is a session with no
 * master secret, and later fill it with the real session. uucvk returns only real, unexpired
 * entries and restarts their idle window. zbrtc prunes expired entries, but only when enough time
 * has passed and the cache is large enough. Every cache read and write locks on the Hashtable's
 * SyncRoot.
 */
using galnovex;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Rebex.Internal;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
    /// <summary>
    /// Repesents a SSL/TLS session.
    /// </summary>
    public class TlsSession
    {
        /// <summary>
        /// Idle limit for a session that has been reused: it expires this long after its last hit
        /// in uucvk. All the limits here share the units of TickClock.Now, which these constants
        /// treat as milliseconds.
        /// </summary>
        private const long SessionExpirationShort = 30 * 60 * 1000; // 30 minutes
        /// <summary>
        /// Limit for a session never reused: it expires this long after creation. Placeholders fall
        /// under this rule too, since they are never marked reused.
        /// </summary>
        private const long SessionExpirationNewSession = 5 * 60 * 1000; // 5 minutes        
        /// <summary>
        /// Hard cap counted from creation: no amount of reuse keeps a session past it.
        /// </summary>
        private const long SessionExpirationMax = 24 * 3600 * 1000; // 24 hours
        /// <summary>
        /// At most one cleanup pass runs per this interval, measured from the last pass that
        /// actually ran.
        /// </summary>
        private const long SessionCacheGarbageCleanupCheckInterval = 60000;
        /// <summary>
        /// Below this many entries a cleanup pass is skipped, so a small cache keeps its expired
        /// entries until it grows.
        /// </summary>
        private const int SessionCacheGarbageCleanupCheckMinItemCount = 100;

        /// <summary>
        /// Shared by every instance and thread. Keys are strings from gfgmg, and values are
        /// TlsSession objects, either real or placeholders.
        /// </summary>
        private static readonly Hashtable _sessions = new Hashtable();
        /// <summary>
        /// Set when the type is initialized, so the first cleanup cannot run until a full interval
        /// after that.
        /// </summary>
        private static long _lastCacheGarbageCleanup = TickClock.Now;
        private readonly string _id;
        /// <summary>
        /// Start of the current idle window. SetNewSessionUsage resets it on each cache hit.
        /// </summary>
        private long _expirationStart;
        private readonly long _startTime;
        private readonly byte[] _masterSecret;
        private readonly byte[] _sessionId;
        private readonly CertificateChain _peerCertificates;
        private readonly CertificateChain _localCertificates;
        private readonly bool _extendedMasterSecret;
        private readonly TlsProtocol _protocol;
        private readonly ushort _cipherSuite;
        /// <summary>
        /// False until the first cache hit. IsExpired uses it to choose between the 5-minute and
        /// the 30-minute rule.
        /// </summary>
        private bool _resumed;
        [Mutable]
        private rhmoy<zqoqt> _pskSessionTicket;

        internal string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            return _id;
        }

        /// <summary>
        /// Called on every successful lookup. It switches the session to the reused rule and
        /// restarts its 30-minute idle window.
        /// </summary>
        internal void SetNewSessionUsage()
        {
            _resumed = true;
            _expirationStart = TickClock.Now;
        }

        internal static object LockObject
        {
            get { return _sessions.SyncRoot; }
        }

        /// <summary>
        /// With a null session, reserves the key with a placeholder unless the key already exists,
        /// and any existing entry is left untouched. With a real session, fills an absent key or
        /// replaces a placeholder, but throws if a non-placeholder is already stored, so a real
        /// session is never overwritten.
        /// </summary>
        internal static void ntrxb(string key, TlsSession session)
        {
            lock (LockObject)
            {
                if (session == null)
                {
                    // add placeholder in session cache for new session session id
                    if (!_sessions.ContainsKey(key))
                        _sessions.Add(key, new TlsSession(key, null, null, null, null, false, TlsProtocol.None, 0));
                }
                else
                {
                    if (session.HasPskSessionTicket)
                        throw new InvalidOperationException("Wrong TLS session usage.");

                    // test for existing session
                    TlsSession existingSession = _sessions[key] as TlsSession;
                    if (existingSession != null && !existingSession.IsPlaceholder)
                        throw new ArgumentException("This session was already added into session cache.");

                    // replace existing placeholder by actual session
                    _sessions[key] = session;
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown key, a placeholder or an expired session. Expired entries
        /// are not removed here; zbrtc does that. A hit restarts the idle window, so a session
        /// looked up every 20 minutes stays alive until the 24-hour cap.
        /// </summary>
        internal static TlsSession uucvk(string key)
        {
            TlsSession session;
            lock (LockObject)
            {
                session = _sessions[key] as TlsSession;
            }

            if (session != null)
            {
                if (session.IsPlaceholder)
                    return null;

                if (session.IsExpired(TickClock.Now))
                    return null;

                session.SetNewSessionUsage();
            }

            return session;
        }

        /// <summary>
        /// Builds the cache key. For example, a 32-byte id encodes to 44 Base64 characters ending
        /// in one '=', which gives a 43-character key. A null or empty id gives null.
        /// </summary>
        internal static string gfgmg(byte[] sessionId)
        {
            if (sessionId == null || sessionId.Length == 0)
                return null;

            return Convert.ToBase64String(sessionId, 0, sessionId.Length).TrimEnd('=');
        }

        /// <summary>
        /// Removes expired entries, placeholders included. Both early returns leave the timestamp
        /// unchanged, so a cache under 100 entries is checked again on the next call.
        /// </summary>
        internal static void zbrtc()
        {
            lock (LockObject)
            {
                // let's not work with sysclock directly but just time elapsed since last cache cleanup
                // otherwise we could be burried at negative timespans when system date gets modified
                long now = TickClock.Now;
                if (now - _lastCacheGarbageCleanup < SessionCacheGarbageCleanupCheckInterval)
                    return;

                if (_sessions.Count < SessionCacheGarbageCleanupCheckMinItemCount)
                    return;

                // Keys are collected first and removed after the loop, because changing a
                // Hashtable while enumerating it throws.
                var expired = Utility.GetList<string>(8);
                foreach (TlsSession session in _sessions.Values)
                {
                    if (session.IsExpired(now))
                        expired.Add(session.Id);
                }

                foreach (string item in expired)
                {
                    _sessions.Remove(item);
                }
                _lastCacheGarbageCleanup = now;

                expired.Free();
            }
        }

        /// <summary>
        /// Worked example in minutes: a session created at 0 and never reused is expired at 6,
        /// since 6 is over 5. If it is reused at 4 and checked at 30, the idle span is 26, so it
        /// lives; checked at 40, the span is 36 and it is expired. Every session expires once more
        /// than 24 hours have passed since its creation.
        /// </summary>
        private bool IsExpired(long now)
        {
            if (!_resumed)
            {
                if (now - _startTime > SessionExpirationNewSession)
                    return true;
            }
            else
            {
                if (now - _expirationStart > SessionExpirationShort)
                    return true;
            }

            if (now - _startTime > SessionExpirationMax)
                return true;

            return false;
        }

        internal byte[] GetMasterSecret()
        {
            return _masterSecret;
        }

        internal byte[] GetSessionId()
        {
            return _sessionId;
        }

        internal CertificateChain GetLocalCertificates()
        {
            return _localCertificates;
        }

        internal CertificateChain GetPeerCertificates()
        {
            return _peerCertificates;
        }

        internal bool IsExtendedMasterSecretUsed()
        {
            return _extendedMasterSecret;
        }

        /// <summary>
        /// The protocol version the session was negotiated with; a resumed handshake keeps it.
        /// </summary>
        internal TlsProtocol GetProtocol()
        {
            return _protocol;
        }

        /// <summary>
        /// The wire code of the session's cipher suite; a resumed handshake keeps it.
        /// </summary>
        internal ushort GetCipherSuite()
        {
            return _cipherSuite;
        }

        internal rhmoy<zqoqt> GetPskSessionTicket()
        {
            return _pskSessionTicket;
        }

        internal bool HasPskSessionTicket
        {
            get { return GetPskSessionTicket().HasValue; }
        }

        /// <summary>
        /// uucvk hides any session that has no master secret, the way ntrxb builds placeholders.
        /// </summary>
        internal bool IsPlaceholder
        {
            get { return GetMasterSecret() == null; }
        }

        internal TlsSession(byte[] sessionId, byte[] masterSecret, CertificateChain localCertificates, CertificateChain peerCertificates, bool extendedMasterSecret, TlsProtocol protocol, ushort cipherSuite)
            : this(gfgmg(sessionId), sessionId, masterSecret, localCertificates, peerCertificates, extendedMasterSecret, protocol, cipherSuite)
        {
        }

        private TlsSession(string key, byte[] sessionId, byte[] masterSecret, CertificateChain localCertificates, CertificateChain peerCertificates, bool extendedMasterSecret, TlsProtocol protocol, ushort cipherSuite)
        {
            _id = key;
            // Both the idle window and the hard cap start counting at construction.
            _expirationStart = _startTime = TickClock.Now;
            _masterSecret = masterSecret;
            _sessionId = sessionId;
            _localCertificates = localCertificates;
            _peerCertificates = peerCertificates;
            _extendedMasterSecret = extendedMasterSecret;
            _protocol = protocol;
            _cipherSuite = cipherSuite;
            _pskSessionTicket = rhmoy<zqoqt>.tlfzp;
        }

        /// <summary>
        /// Ticket-based sessions are keyed by the ticket id. ntrxb refuses them, so they
        /// never enter the shared cache.
        /// </summary>
        internal TlsSession(zqoqt pskSessionTicket)
        {
            // Only the id and the ticket are set here. The other fields keep their defaults, so
            // the master secret is null and IsPlaceholder reads true.
            if (pskSessionTicket == null)
                throw new ArgumentNullException("pskSessionTicket");

            _id = pskSessionTicket.lydrq;
            _pskSessionTicket = pskSessionTicket;
        }
    }
}
