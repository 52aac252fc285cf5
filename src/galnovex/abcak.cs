/*
 * What a key-exchange group is made of: the key algorithm, and either the curve name (elliptic
 * curve groups) or the prime size (finite-field groups).
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal sealed class abcak
    {
        private readonly AsymmetricKeyAlgorithmId algorithm;

        private readonly bool hasCurve;

        private readonly ywdzg curve;

        private readonly etggo keySize;

        public abcak(AsymmetricKeyAlgorithmId algorithm, ywdzg curve)
        {
            this.algorithm = algorithm;
            this.curve = curve;
            hasCurve = true;
        }

        public abcak(AsymmetricKeyAlgorithmId algorithm, etggo keySize)
        {
            this.algorithm = algorithm;
            this.keySize = keySize;
        }

        public AsymmetricKeyAlgorithmId dmuxt
        {
            get
            {
                return algorithm;
            }
        }

        /// <summary>
        /// Whether the group is given by a curve name, read through wjdxj.
        /// </summary>
        public bool wxcmw
        {
            get
            {
                return hasCurve;
            }
        }

        /// <summary>
        /// The curve name; throws for a group given by its prime size.
        /// </summary>
        public ywdzg wjdxj
        {
            get
            {
                if (!hasCurve)
                {
                    throw new InvalidOperationException("The group has no curve.");
                }
                return curve;
            }
        }

        /// <summary>
        /// Whether the group is given by a prime size.
        /// </summary>
        public bool khxru
        {
            get
            {
                return keySize.xpmbi;
            }
        }
    }
}
