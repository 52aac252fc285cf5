using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Security.Cryptography;

namespace galnovex
{
    /// <summary>
    /// Maps each supported key-exchange group to its algorithm and curve name or prime size.
    /// </summary>
    internal static class bkrlr
    {
        public const string hdwyh = "Named group is not supported ('{0}').";

        private static readonly Dictionary<xlwwu, abcak> groupParameters;

        static bkrlr()
        {
            groupParameters = new Dictionary<xlwwu, abcak>
            {
                {
                    xlwwu.luria,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("secp256r1"))
                },
                {
                    xlwwu.lejev,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("secp384r1"))
                },
                {
                    xlwwu.worjc,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("secp521r1"))
                },
                {
                    xlwwu.yxvmg,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("curve25519"))
                },
                {
                    xlwwu.nraeg,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(2048))
                },
                {
                    xlwwu.hwqko,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(3072))
                },
                {
                    xlwwu.powyd,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(4096))
                },
                {
                    xlwwu.unzhk,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(6144))
                },
                {
                    xlwwu.usqvx,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(8192))
                }
            };
        }

        /// <summary>
        /// Unlisted groups throw NotSupportedException with the group's display name.
        /// </summary>
        public static abcak zxzyy(this xlwwu namedGroup)
        {
            if (groupParameters.TryGetValue(namedGroup, out var _))
            {
                return groupParameters[namedGroup];
            }
            throw new NotSupportedException(vsbil.yaxws("Named group is not supported ('{0}').", ryxku.pgnew(namedGroup)));
        }

        public static IEnumerable<xlwwu> kvslv(this IEnumerable<xlwwu> namedGroups)
        {
            if (namedGroups == null)
            {
                throw new ArgumentNullException("namedGroups");
            }
            // Drops every group carrying any ymbmw flag bit; the query is lazy, so the source is
            // enumerated only when the result is read.
            return from namedGroup in namedGroups
                   where (namedGroup & xlwwu.ymbmw) == 0
                   select namedGroup;
        }
    }
}
