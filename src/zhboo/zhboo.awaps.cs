/*
 * Shared record-authentication constants: tag sizes 16 and 8, nonce size 12, block size 16, and
 * the text used when a tag check fails.
 */
namespace zhboo
{
    internal static class RecordMacConstants
    {
        public const int ShortTagSize = 8;
        public const int TagSize = 16;
        public const int NonceSize = 12;
        public const int BlockSize = 16;
        public const string TagCheckFailedMessage = "Authentication tag check failed.";
    }
}
