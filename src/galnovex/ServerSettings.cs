/*
 * Collects the server configuration: the required listening endpoint, handlers, factory, logging
 * and socket tuning. The constructor fixes the endpoint, creates the logger and sets a 60-second
 * timeout. All other values are set afterwards through public setters.
 */
using System;
using System.Net;
using Rebex;

namespace galnovex
{
	internal class ServerSettings
	{
		private bool enabled;

		private IPEndPoint clientListeningEndPoint;

		private arlfj handler;

		private quagu provider;

		private pkwqw factory;

		private Action<Exception> errorHandler;

		private npfdn logger;

		private iqdug options;

		private TimeSpan timeout;

		/// <summary>
		/// ChannelObservable copies these three nullable values straight onto its listener, so a
		/// null value reaches the listener unchanged.
		/// </summary>
		private int? receiveBufferSize;

		private int? sendBufferSize;

		private bool? noDelay;

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		public IPEndPoint ClientListeningEndPoint
		{
			get
			{
				return clientListeningEndPoint;
			}
			// Only the constructor assigns this, after its null check, so the endpoint is never
			// null and never changes.
			private set
			{
				clientListeningEndPoint = value;
			}
		}

		public arlfj Handler
		{
			get
			{
				return handler;
			}
			set
			{
				handler = value;
			}
		}

		public quagu Provider
		{
			get
			{
				return provider;
			}
			set
			{
				provider = value;
			}
		}

		public pkwqw Factory
		{
			get
			{
				return factory;
			}
			set
			{
				factory = value;
			}
		}

		public Action<Exception> ErrorHandler
		{
			get
			{
				return errorHandler;
			}
			set
			{
				errorHandler = value;
			}
		}

		/// <summary>
		/// Reads and writes the logger's noawt, so it depends on the logger the constructor
		/// creates; no separate writer is stored here.
		/// </summary>
		public ILogWriter LogWriter
		{
			get
			{
				return Logger.noawt;
			}
			set
			{
				Logger.noawt = value;
			}
		}

		internal npfdn Logger
		{
			get
			{
				return logger;
			}
			private set
			{
				logger = value;
			}
		}

		public iqdug Options
		{
			get
			{
				return options;
			}
			set
			{
				options = value;
			}
		}

		public TimeSpan Timeout
		{
			get
			{
				return timeout;
			}
			set
			{
				timeout = value;
			}
		}

		public int? ReceiveBufferSize
		{
			get
			{
				return receiveBufferSize;
			}
			set
			{
				receiveBufferSize = value;
			}
		}

		public int? SendBufferSize
		{
			get
			{
				return sendBufferSize;
			}
			set
			{
				sendBufferSize = value;
			}
		}

		public bool? NoDelay
		{
			get
			{
				return noDelay;
			}
			set
			{
				noDelay = value;
			}
		}

		public ServerSettings(IPEndPoint clientListeningEndPoint)
		{
			if (clientListeningEndPoint == null)
			{
				throw new ArgumentNullException("clientListeningEndPoint");
			}
			ClientListeningEndPoint = clientListeningEndPoint;
			Logger = new npfdn(typeof(kiose), null, null);
			Timeout = TimeSpan.FromSeconds(60.0);
		}
	}
}
