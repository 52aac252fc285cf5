/*
 * Key deriver exposing its Mode, an Initialize from a byte range, GetBytes and GetLength.
 */
namespace zhboo
{
    internal interface IKeyDeriver
    {
        KeyDerivationMode Mode { get; }
        void Initialize(byte[] buffer, int offset, int count, zxbnc parameters);
        int GetBytes(byte[] buffer, int offset, int count);
        int GetLength();
    }
}
