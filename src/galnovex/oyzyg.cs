/*
 * Generates an ephemeral key pair for a named group and checks a peer's public key for that group.
 * gtbpd resolves the group through bkrlr. It then either imports fixed finite-field parameters
 * from mddge or generates a key from the group's table entry, exports the public value and wraps
 * both into a ymzwh. jylxk consults mddge only for groups that mddge recognises. Apart from its
 * disposed flag, the object keeps no state.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class oyzyg : rxrwc, IDisposable
    {
        private bool disposed;

        public oyzyg()
        {
            disposed = false;
        }

        public ymzwh gtbpd(Rebex.Net.NamedGroup namedGroup)
        {
            msxsx();
            // Throws NotSupportedException for a group missing from the table, before any key
            // object is created.
            abcak groupInfo = bkrlr.zxzyy(namedGroup);
            AsymmetricKeyAlgorithm asymmetricKeyAlgorithm = new AsymmetricKeyAlgorithm();
            AsymmetricKeyAlgorithmId algorithmId = groupInfo.dmuxt;
            byte[] array;
            try
            {
            // The fixed-parameter path needs mddge to recognise the group and the table entry to
            // report khxru; otherwise the entry must report wxcmw, or lwldr is thrown.
            if (mddge.zwbcs(namedGroup) && groupInfo.khxru)
            {
                DiffieHellmanParameters diffieHellmanParameters = mddge.wqeyq(namedGroup);
                asymmetricKeyAlgorithm.ImportKey(diffieHellmanParameters);
                array = asymmetricKeyAlgorithm.mkmwk();
                int num = diffieHellmanParameters.P.Length;
                // If the exported public value is shorter than the prime P, it is passed to
                // aqjgp.kabbo together with P's byte length.
                if (array.Length < num)
                {
                    array = aqjgp.kabbo(array, num);
                }
            }
            else
            {
                if (!groupInfo.wxcmw)
                {
                    throw new lwldr("Unsupported group.");
                }
                asymmetricKeyAlgorithm.GenerateKey(algorithmId, (string)groupInfo.wjdxj);
                array = asymmetricKeyAlgorithm.mkmwk();
            }
            }
            catch
            {
                // On any failure the partly built key is disposed before the exception is
                // rethrown, because no jkfqw exists yet to own it.
                asymmetricKeyAlgorithm.Dispose();
                throw;
            }
            // If the algorithm holds only a public key, the pair stores rhmoy.tlfzp in place of
            // the algorithm. Otherwise the algorithm object goes to the jkfqw, which disposes it
            // on its own disposal.
            return new ymzwh(new jkfqw(asymmetricKeyAlgorithm.Algorithm, asymmetricKeyAlgorithm.PublicOnly ? ((rhmoy<AsymmetricKeyAlgorithm>)rhmoy<AsymmetricKeyAlgorithm>.tlfzp) : ((rhmoy<AsymmetricKeyAlgorithm>)asymmetricKeyAlgorithm), (twqcv<byte>)array), namedGroup);
        }

        public bool jylxk(Rebex.Net.NamedGroup namedGroup, twqcv<byte> publicKey)
        {
            if (!mddge.zwbcs(namedGroup))
            {
                // Groups outside mddge's set are accepted without inspecting the key.
                return true;
            }
            return mddge.cjlqr(namedGroup, publicKey);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                nsrzo(true);
                disposed = true;
            }
        }

        protected void nsrzo(bool disposing)
        {
        }

        protected virtual void msxsx()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }
    }
}
