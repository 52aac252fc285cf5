namespace galnovex
{
    /// <summary>
    /// Source of random bytes (aurlj), of a random integer (ontuz) and of one below a bound (vqfba).
    /// </summary>
    interface tjbis : System.IDisposable
    {
        twqcv<byte> aurlj(int p0);

        uint ontuz();

        uint vqfba(uint p0);
    }
}
