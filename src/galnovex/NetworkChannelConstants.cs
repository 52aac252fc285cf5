namespace galnovex
{
    /// <summary>
    /// Consts for <see cref="StreamChannel"/>.
    /// </summary>
    internal abstract class NetworkChannelConstants
    {
        /// <summary>
        /// Unique key prefix for logging.
        /// </summary>
        public const string LogKeyPrefix = "Network channel: {0} #";

        /// <summary>
        /// Log level for IO exception for normal connections.
        /// </summary>
        public const int NormalIoExceptionLogLevel = 0;

        /// <summary>
        /// Exception message for async operation after shutdown.
        /// </summary>
        public const string ShutdownMessage = "Cannot run operation after shutdown.";

        /// <summary>
        /// Exception message for iterative methods.
        /// </summary>
        public const string UnexpectedCallMessage = "Unexpected method call.";

        /// <summary>
        /// Log level for important messages.
        /// </summary>
        public const int ImportantLogLevel = 1;

        /// <summary>
        /// Log level for sockets.
        /// </summary>
        public const int SocketLogLevel = 1;

        /// <summary>
        /// Exception message for read operation if there is another in progress yet.
        /// </summary>
        public const string ReadInProgressMessage = "Another read operation is in progress.";

        /// <summary>
        /// Exception message for write operation if there is another in progress yet.
        /// </summary>
        public const string WriteInProgressMessage = "Another write operation is in progress.";
    }
}
