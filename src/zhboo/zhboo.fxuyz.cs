/*
 * Converts a PublicKeyInfo to bytes with Encode and back with Decode.
 */
namespace zhboo
{
    internal interface IPublicKeyEncoder
    {
        Rebex.Security.Cryptography.Pkcs.PublicKeyInfo Decode(byte[] data);
        byte[] Encode(Rebex.Security.Cryptography.Pkcs.PublicKeyInfo publicKey);
    }
}
