/*
 * Disposable record cipher with a single Transform over header, input, output, nonce and tag.
 */
namespace zhboo
{
    internal interface ITls12RecordCipher : System.IDisposable
    {
        int Transform(miygm<byte> header, miygm<byte> input, miygm<byte> output, miygm<byte> nonce, miygm<byte> tag);
    }
}
