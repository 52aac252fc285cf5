namespace zhboo
{
    /// <summary>
    /// Helper class tracking the states of a client channel. Channel creation process
    /// requires multi-threading synchronization and a lot of states to track,
    /// this class keeps them in one place.
    /// </summary>
    internal sealed class ChannelState
    {
        /// <summary>
        /// Message used when sending on an invalid channel.
        /// </summary>
        public const string SendChannelInvalidMessage = "Could not send data. (Send) channel is invalid/disposed.";

        /// <summary>
        /// Message used when receiving on an invalid channel.
        /// </summary>
        public const string ReceiveChannelInvalidMessage = "Could not receive data. (Receive) channel is invalid/disposed.";

        /// <summary>
        /// Message used when the channel was not started.
        /// </summary>
        public const string ChannelNotStartedMessage = "The channel is not started. Call method Start first.";

        #region Fields

        private readonly gvyma shutdownFlag;

        /// <summary>
        /// Provides state management for a started channel.
        /// </summary>
        private readonly gvyma startedFlag;

        /// <summary>
        /// Provides state management for a closed channel.
        /// </summary>
        private readonly gvyma closedFlag;

        /// <summary>
        /// Disposal notification.
        /// </summary>
        private readonly byzrs<object> disposedSignal;

        /// <summary>
        /// Provides state management for a connecting channel.
        /// </summary>
        private readonly gvyma connectingFlag;

        /// <summary>
        /// Provides state management for a disposing channel.
        /// </summary>
        private readonly gvyma disposingFlag;

        /// <summary>
        /// Connection closed notification.
        /// </summary>
        private readonly byzrs<int> connectionClosedSignal;

        /// <summary>
        /// Stores the field value of the <see cref="ConnectionClosedRaised" /> property.
        /// </summary>
        private bool connectionClosedRaised;

        /// <summary>
        /// Stores the field value of the <see cref="ReceiveEnabled" /> property.
        /// </summary>
        private bool receiveEnabled;

        /// <summary>
        /// Stores the field value of the <see cref="SendEnabled" /> property.
        /// </summary>
        private bool sendEnabled;

        private bool failed;

        private gvyma gracefulCloseFlag;

        private adbbb<System.Exception> lastError;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelState"/> class.
        /// </summary>
        public ChannelState()
        {
            shutdownFlag = new gvyma();
            startedFlag = new gvyma();
            closedFlag = new gvyma();
            connectingFlag = new gvyma();
            disposingFlag = new gvyma();
            GracefulCloseFlag = new gvyma();
            disposedSignal = new byzrs<object>();
            connectionClosedSignal = new byzrs<int>();
            ReceiveEnabled = SendEnabled = false;
            LastError = adbbb<System.Exception>.thuhn;
            ConnectionClosedRaised = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether receive is enabled.
        /// </summary>
        public bool ReceiveEnabled
        {
            get { return receiveEnabled; }
            set { receiveEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether send is enabled.
        /// </summary>
        public bool SendEnabled
        {
            get { return sendEnabled; }
            set { sendEnabled = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the channel was disconnected because of an error.
        /// </summary>
        public bool Failed
        {
            get { return failed; }
            private set { failed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connection closed notification was raised.
        /// </summary>
        public bool ConnectionClosedRaised
        {
            get { return connectionClosedRaised; }
            set
            {
                if (!connectionClosedRaised && value && SendEnabled)
                {
                    if (LastError.oykub)
                    {
                        GracefulCloseFlag.xvlpa();
                    }
                }
                connectionClosedRaised = value;
            }
        }

        /// <summary>
        /// Gets the task completed when the channel is disposed.
        /// </summary>
        public System.Threading.Tasks.Task Disposed => disposedSignal.lakav;

        /// <summary>
        /// Channel is now disconnected.
        /// </summary>
        /// <param name="error">Indication of reason why we disconnected (exception or nothing if gracefully).</param>
        public void Disconnect(System.Exception error = null)
        {
            if (error != null)
            {
                if (LastError.oykub)
                    LastError = error;
                Failed = true;
            }
            SendEnabled = false;
        }

        /// <summary>
        /// Disables receiving.
        /// </summary>
        public void DisableReceive()
        {
            ReceiveEnabled = false;
        }

        /// <summary>
        /// Set up channel as started. The channel is connected and may send and receive data.
        /// </summary>
        /// <returns>
        /// True if state was changed successfully.
        /// </returns>
        public bool TryStart()
        {
            bool b = startedFlag.xvlpa();
            if (b)
                SendEnabled = ReceiveEnabled = true;
            return b;
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        /// <returns>
        /// True if state was changed successfully.
        /// </returns>
        public bool TryClose()
        {
            bool b = closedFlag.xvlpa();
            if (b)
                SendEnabled = ReceiveEnabled = false;
            return b;
        }

        /// <summary>
        /// Sets the channel to connecting state.
        /// </summary>
        /// <returns>
        /// True if state was changed successfully.
        /// </returns>
        public bool TrySetConnecting() => connectingFlag.xvlpa();

        /// <summary>
        /// Sets the channel to disposing state.
        /// </summary>
        /// <returns>
        /// True if state was changed successfully.
        /// </returns>
        public bool TrySetDisposing() => disposingFlag.xvlpa();

        /// <summary>
        /// Gets if channel is started.
        /// </summary>
        public bool IsStarted => startedFlag.lfxwr;

        /// <summary>
        /// Gets the connection closed task.
        /// </summary>
        /// <value>
        /// The connection closed.
        /// </value>
        public System.Threading.Tasks.Task ConnectionClosed => connectionClosedSignal.lakav;

        /// <summary>
        /// Gets the connection closed notification source.
        /// </summary>
        public byzrs<int> ConnectionClosedSource => connectionClosedSignal;

        /// <summary>
        /// Gets the flag set when the connection was closed gracefully.
        /// </summary>
        public gvyma GracefulCloseFlag
        {
            get { return gracefulCloseFlag; }
            private set { gracefulCloseFlag = value; }
        }

        /// <summary>
        /// Gets or sets the last error.
        /// </summary>
        /// <value>
        /// The last error.
        /// </value>
        public adbbb<System.Exception> LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        public void Shutdown()
        {
            Disconnect(null);
            DisableReceive();
        }

        public bool TryBeginShutdown() =>
            shutdownFlag.xvlpa();

        public void ThrowIfDisposed<TObject>()
        {
            if (disposedSignal.lakav.IsCompleted)
            {
                throw new System.ObjectDisposedException(typeof(TObject).FullName);
            }
        }

        public void ThrowIfDisposed<TObject>(string message)
        {
            if (disposedSignal.lakav.IsCompleted)
            {
                throw new System.ObjectDisposedException(typeof(TObject).FullName, message);
            }
        }

        public void EnsureCanSend(System.Func<System.Exception, System.Exception> wrapError)
        {
            if (!SendEnabled) throw wrapError(new System.InvalidOperationException(SendChannelInvalidMessage));
        }

        public void EnsureCanReceive(System.Func<System.Exception, System.Exception> wrapError)
        {
            if (!ReceiveEnabled) throw wrapError(new System.InvalidOperationException(ReceiveChannelInvalidMessage));
        }

        public void EnsureStarted(System.Func<System.Exception, System.Exception> wrapError)
        {
            if (!startedFlag.lfxwr) throw wrapError(new System.InvalidOperationException(ChannelNotStartedMessage));
        }

        public void SignalDisposed()
        {
            disposedSignal.wridq(null);
        }

        public void SignalConnectionClosed()
        {
            Disconnect(null);
            connectionClosedSignal.wridq(0);
        }
    }
}
