namespace zhboo
{
    /// <summary>
    /// A helper interface used to allow socket implementation to log events.
    /// </summary>
    internal interface ISocketLogger
    {
        void SetSocket(System.Net.Sockets.Socket socket);
        void Log(Rebex.LogLevel level, string message, System.Exception error);
    }
}
