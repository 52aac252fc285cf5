/*
 * Byte-sized message type codes, each given an explicit numeric value.
 */
namespace galnovex
{
    enum MessageType : byte
    {
        Type0 = 0x00,
        Type1 = 0x01,
        Type2 = 0x02,
        Type4 = 0x04,
        Type5 = 0x05,
        Type8 = 0x08,
        Type11 = 0x0b,
        Type13 = 0x0D,
        Type15 = 0x0F,
        Type20 = 0x14,
        Type24 = 0x18,
        Type254 = 0xfe,
        /// <summary>
        /// These named members use the decimal values 111 through 118, apart from the hexadecimal
        /// codes above.
        /// </summary>
        MessageClose = 111,
        Acknowledge = 112,
        AuthenticationFailure = 113,
        AuthenticationChallenge = 114,
        AuthenticationResponse = 115,
        RequestResource = 116,
        ResourceIncoming = 117,
        ResourceClosed = 118
    }
}
