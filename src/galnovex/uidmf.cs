/*
 * Converts one kind of key between the fields of an SSH key blob and a PrivateKeyInfo: dydhe reads
 * the private key fields, liwzf writes the public and private blobs.
 */
namespace galnovex
{
    interface uidmf
    {
        Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo dydhe(ddacc p0, string p1);

        hhxug liwzf(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo p0);
    }
}
