/*
 * Converts wiwjy protocol numbers into Rebex TlsVersion and TlsProtocol values through two tables
 * filled once in the static constructor. Each table holds the same five keys, 0x0000 and 0x0300 to
 * 0x0303. rsvrv separately maps some values to wiwjy.sdien.
 */
namespace galnovex {
    using System.Collections.Generic;
    using Rebex.Net;
    internal static class zclux {
        private static readonly Dictionary<wiwjy, TlsVersion> tlsVersions;
        private static readonly Dictionary<wiwjy, TlsProtocol> tlsProtocols;
        static zclux() {
            tlsVersions = new Dictionary<wiwjy, TlsVersion>() {
                {
                    (wiwjy)0x0000, TlsVersion.None
                }
                , {
                    (wiwjy)0x0300, TlsVersion.SSL30
                }
                , {
                    (wiwjy)0x0301, TlsVersion.TLS10
                }
                , {
                    (wiwjy)0x0302, TlsVersion.TLS11
                }
                , {
                    (wiwjy)0x0303, TlsVersion.TLS12
                }
            }
            ;
            tlsProtocols = new Dictionary<wiwjy, TlsProtocol>() {
                {
                    (wiwjy)0x0000, TlsProtocol.None
                }
                , {
                    (wiwjy)0x0300, TlsProtocol.SSL30
                }
                , {
                    (wiwjy)0x0301, TlsProtocol.TLS10
                }
                , {
                    (wiwjy)0x0302, TlsProtocol.TLS11
                }
                , {
                    (wiwjy)0x0303, TlsProtocol.TLS12
                }
            }
            ;
        }
        /// <summary>
        /// This is an indexer lookup, so any value outside the five keys, such as 0x0304, throws
        /// KeyNotFoundException.
        /// </summary>
        public static TlsVersion ToTlsVersion(this wiwjy p0) {
            return tlsVersions[p0];
        }
        public static TlsProtocol ToTlsProtocol(this wiwjy p0) {
            return tlsProtocols[p0];
        }
        public static wiwjy rsvrv(this wiwjy p0) {
            // Values aifaq accepts are returned before the mask is checked.
            if(ryxku.aifaq(p0))
                return p0;
            // The mask keeps bits 8 to 14: 0x0303 gives 0x0300 and is returned unchanged, while
            // 0x7F1C gives 0x7F00 and becomes sdien.
            if((p0 & (wiwjy)0x7F00) != (wiwjy)0x7F00)
                return p0;
            return wiwjy.sdien;
        }
    }
}
