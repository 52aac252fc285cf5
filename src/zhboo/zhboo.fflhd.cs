/*
 * Creates a KeyMaterialDeriver from a raw secret byte array.
 */
namespace zhboo
{
    internal interface IMasterSecretDeriver
    {
        Rebex.Security.Cryptography.KeyMaterialDeriver CreateDeriver(byte[] secret);
    }
}
