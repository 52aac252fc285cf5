namespace zhboo
{
    /// <summary>
    /// Derives key(s) from this key exchange result.
    /// </summary>
    internal interface IKeyExchangeResult
    {
        shsag<okdon> DeriveKeys(miygm<byte> secret, adbbb<hidgq> handshakeContext, adbbb<poorv> protection, vwnpv settings);
    }
}
