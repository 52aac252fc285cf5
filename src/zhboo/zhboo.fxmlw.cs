/*
 * TLS record content types as their byte codes, 0x14 through 0x17.
 */
namespace zhboo
{
    internal enum ContentType : byte
    {
        ChangeCipherSpec = 0x14,
        Alert = 0x15,
        Handshake = 0x16,
        ApplicationData = 0x17
    }
}
