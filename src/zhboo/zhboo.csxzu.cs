namespace zhboo
{
    /// <summary>
    /// A helper interface for writing protocol log entries.
    /// </summary>
    internal interface IProtocolLogWriter
    {
        Rebex.LogLevel Level { get; }
        void Write(Rebex.LogLevel level, string area, string message);
        void WriteData(Rebex.LogLevel level, string area, string message, byte[] data, int offset, int count);
    }
}
