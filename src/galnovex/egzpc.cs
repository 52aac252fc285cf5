/*
 * Supplies RSA keys whose parameters come from a qxrxg key store chosen by algorithm name. owmoi
 * picks the provider, falling back to RSAManaged when no store matches. The three factory methods
 * wrap the store's parameters in ffgws, passing the private parameters as well only when a private
 * key exists.
 */
using System;
using System.Security.Cryptography;
using Rebex;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class egzpc : pdxpu
    {
        private readonly qxrxg keyStore;

        private egzpc(qxrxg keyStore)
        {
            this.keyStore = keyStore;
        }

        public static pdxpu owmoi(string algName)
        {
            // The prefix test is ordinal and therefore case-sensitive; any other name yields null.
            if(algName == null || !algName.StartsWith("rsa", StringComparison.Ordinal))
            {
                return null;
            }

            var ks = qxrxg.zglxt(algName);

            if(ks == null)
            {
                return RSAManaged.pgftx(algName);
            }

            return new egzpc(ks);
        }

        sippy pdxpu.kstdc(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo info)
        {
            var keyParams = keyStore.wxert(info);
            // The same parameters are passed as both arguments, giving a key with a private part;
            // iycja passes null instead and so builds a public-only key.
            return new ffgws(keyParams, keyParams);
        }

        sippy pdxpu.iycja(Rebex.Security.Cryptography.Pkcs.PublicKeyInfo info)
        {
            return new ffgws(keyStore.ovbqc(info), null);
        }

        sippy pdxpu.faxgz()
        {
            var parameters = keyStore.aaicc();
            return new ffgws(parameters, parameters);
        }
    }
}
