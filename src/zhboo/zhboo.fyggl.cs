namespace zhboo
{
    /// <summary>
    /// Used to sign and verify signature using a negotiated signature scheme.
    /// </summary>
    internal interface ISignatureSchemeHandler
    {
        bool IsSupported(yujnk scheme);
        byte[] Sign(byte[] data, yujnk scheme);
        bool Verify(byte[] data, byte[] signature, yujnk scheme);
    }
}
