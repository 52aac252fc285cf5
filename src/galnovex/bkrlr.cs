/*
 * Maps TLS named groups to the settings used to create keys for them, and filters lists of groups.
 * A static table is built once in the static constructor. It pairs each of nine groups with an
 * abcak that holds an algorithm id and either a curve name (ywdzg) or a finite-field key size in
 * bits (etggo). zxzyy looks a group up in that table, and kvslv removes the finite-field groups
 * from a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal static class bkrlr
    {
        public const string hdwyh = "Named group is not supported ('{0}').";

        private static readonly Dictionary<Rebex.Net.NamedGroup, abcak> groupParameters;

        static bkrlr()
        {
            // The four elliptic-curve entries use ECDH with a curve name, and x25519 is registered
            // under the name "curve25519". The five ffdhe entries use DiffieHellman and carry only
            // the prime size; for example ffdhe3072 becomes etggo(3072), which is 384 bytes.
            groupParameters = new Dictionary<Rebex.Net.NamedGroup, abcak>
            {
                {
                    Rebex.Net.NamedGroup.secp256r1,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("secp256r1"))
                },
                {
                    Rebex.Net.NamedGroup.secp384r1,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("secp384r1"))
                },
                {
                    Rebex.Net.NamedGroup.secp521r1,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("secp521r1"))
                },
                {
                    Rebex.Net.NamedGroup.x25519,
                    new abcak(AsymmetricKeyAlgorithmId.ECDH, new ywdzg("curve25519"))
                },
                {
                    Rebex.Net.NamedGroup.ffdhe2048,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(2048))
                },
                {
                    Rebex.Net.NamedGroup.ffdhe3072,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(3072))
                },
                {
                    Rebex.Net.NamedGroup.ffdhe4096,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(4096))
                },
                {
                    Rebex.Net.NamedGroup.ffdhe6144,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(6144))
                },
                {
                    Rebex.Net.NamedGroup.ffdhe8192,
                    new abcak(AsymmetricKeyAlgorithmId.DiffieHellman, new etggo(8192))
                }
            };
        }

        /// <summary>
        /// Any group without an entry in the table, including enum values not listed there, raises
        /// NotSupportedException. Its message embeds the group as rendered by ryxku.pgnew.
        /// </summary>
        public static abcak zxzyy(this Rebex.Net.NamedGroup namedGroup)
        {
            if (groupParameters.TryGetValue(namedGroup, out var _))
            {
                return groupParameters[namedGroup];
            }
            throw new NotSupportedException(vsbil.yaxws("Named group is not supported ('{0}').", ryxku.pgnew(namedGroup)));
        }

        public static IEnumerable<Rebex.Net.NamedGroup> kvslv(this IEnumerable<Rebex.Net.NamedGroup> namedGroups)
        {
            if (namedGroups == null)
            {
                // The method returns a query rather than yielding, so this check runs at the call
                // and a null source fails at once, not on first enumeration.
                throw new ArgumentNullException("namedGroups");
            }
            // Drops every group carrying the ffdhe2048 (0x100) bit, that is the finite-field groups; the query is lazy, so the source is
            // enumerated only when the result is read.
            return from namedGroup in namedGroups
                   where (namedGroup & Rebex.Net.NamedGroup.ffdhe2048) == 0
                   select namedGroup;
        }
    }
}
