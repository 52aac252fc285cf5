/*
 * Record cipher that transforms input using a header, nonce and tag; SetSequence supplies the
 * usjsv sequence.
 */
namespace zhboo
{
    internal interface IRecordCipher : meqbs, System.IDisposable
    {
        int Transform(miygm<byte> header, miygm<byte> input, miygm<byte> output, miygm<byte> nonce, miygm<byte> tag);
        void SetSequence(usjsv sequence);
    }
}
