using System;

namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Once any Set method is called, every getter reads from the override instead of the values
	/// given to the constructor.
	/// </summary>
	class AdjustableTimeoutSettings : TimeoutSettings
	{
		private TimeoutSettings _override;

		public AdjustableTimeoutSettings(TimeSpan readTimeout, TimeSpan writeTimeout, TimeSpan idleTimeout) : base(readTimeout, writeTimeout, idleTimeout)
		{
		}

		public AdjustableTimeoutSettings(TimeSpan readTimeout, TimeSpan writeTimeout) : base(readTimeout, writeTimeout)
		{
		}

		public AdjustableTimeoutSettings(int readTimeout, int writeTimeout, int idleTimeout) : base(readTimeout, writeTimeout, idleTimeout)
		{
		}

		public AdjustableTimeoutSettings(int readTimeout, int writeTimeout) : base(readTimeout, writeTimeout)
		{
		}

		public AdjustableTimeoutSettings(TimeSpan timeout) : base(timeout)
		{
		}

		public AdjustableTimeoutSettings(int timeout) : base(timeout)
		{
		}

		public override TimeSpan ReadTimeoutSpan
		{
			get
			{
				if (_override != null)
				{
					return _override.ReadTimeoutSpan;
				}

				return base.ReadTimeoutSpan;
			}
		}

		public override TimeSpan WriteTimeoutSpan
		{
			get
			{
				if (_override != null)
				{
					return _override.WriteTimeoutSpan;
				}

				return base.WriteTimeoutSpan;
			}
		}

		public override TimeSpan IdleTimeoutSpan
		{
			get
			{
				if (_override != null)
				{
					return _override.IdleTimeoutSpan;
				}

				return base.IdleTimeoutSpan;
			}
		}

		public override int ReadTimeout
		{
			get
			{
				if (_override != null)
				{
					return _override.ReadTimeout;
				}

				return base.ReadTimeout;
			}
		}

		/// <summary>
		/// Unlike ReadTimeout, this maps 0 and negatives to -1 (infinite).
		/// </summary>
		public int EffectiveReadTimeout
		{
			get
			{
				if (_override != null)
				{
					return NormalizeInfinite(_override.ReadTimeout);
				}

				return NormalizeInfinite(base.ReadTimeout);
			}
		}

		public override int WriteTimeout
		{
			get
			{
				if (_override != null)
				{
					return _override.WriteTimeout;
				}

				return base.WriteTimeout;
			}
		}

		public int EffectiveWriteTimeout
		{
			get
			{
				if (_override != null)
				{
					return NormalizeInfinite(_override.WriteTimeout);
				}

				return NormalizeInfinite(base.WriteTimeout);
			}
		}

		public override int IdleTimeout
		{
			get
			{
				if (_override != null)
				{
					return _override.IdleTimeout;
				}

				return base.IdleTimeout;
			}
		}

		public void SetTimeout(int value)
		{
			int timeout = NormalizeTimeout(value);
			// Repeated calls stack on the previous override, so setting read then write keeps
			// both; null leaves the idle timeout as it was.
			_override = _override == null ? WithTimeouts(timeout, timeout, null) : _override.WithTimeouts(timeout, timeout, null);
		}

		public void SetReadTimeout(int value)
		{
			int timeout = NormalizeTimeout(value);
			_override = _override == null ? WithTimeouts(timeout, null, null) : _override.WithTimeouts(timeout, null, null);
		}

		public void SetWriteTimeout(int value)
		{
			int timeout = NormalizeTimeout(value);
			_override = _override == null ? WithTimeouts(null, timeout, null) : _override.WithTimeouts(null, timeout, null);
		}

		/// <summary>
		/// Below -1 throws; -1 and 0 mean infinite (-1); 1 to 999 are raised to 1000; e.g. 250
		/// becomes 1000 and 5000 stays.
		/// </summary>
		private static int NormalizeTimeout(int value)
		{
			if (value < -1)
			{
				throw ExceptionFactory.ArgumentOutOfRange("value", value, "Timeout is out of range of valid values.");
			}

			if (value <= 0)
			{
				return -1;
			}

			if (value >= 1000)
			{
				return value;
			}

			return 1000;
		}

		public static int NormalizeInfinite(int value)
		{
			if (value > 0)
			{
				return value;
			}

			return -1;
		}
	}
}
