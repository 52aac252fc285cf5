/*
 * Timeout settings that can be replaced after construction. Each getter returns the value from
 * _override once a setter has built one, and the base value before that. azfin, avtee and dfsvx
 * normalize their argument and build a new hesqh through WithTimeouts, starting from the current
 * override when there is one and from this instance otherwise.
 */
using System;

namespace galnovex
{
	internal class jwpex : hesqh
	{
		/// <summary>
		/// Null until the first setter call, and reassigned only by the three setters.
		/// </summary>
		private hesqh _override;

		public jwpex(TimeSpan readTimeout, TimeSpan writeTimeout, TimeSpan idleTimeout) : base(readTimeout, writeTimeout, idleTimeout)
		{
		}

		public jwpex(TimeSpan readTimeout, TimeSpan writeTimeout) : base(readTimeout, writeTimeout)
		{
		}

		public jwpex(int readTimeout, int writeTimeout, int idleTimeout) : base(readTimeout, writeTimeout, idleTimeout)
		{
		}

		public jwpex(int readTimeout, int writeTimeout) : base(readTimeout, writeTimeout)
		{
		}

		public jwpex(TimeSpan timeout) : base(timeout)
		{
		}

		public jwpex(int timeout) : base(timeout)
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

		public override TimeSpan odkzn
		{
			get
			{
				if (_override != null)
				{
					return _override.odkzn;
				}

				return base.odkzn;
			}
		}

		public override int lltoa
		{
			get
			{
				if (_override != null)
				{
					return _override.lltoa;
				}

				return base.lltoa;
			}
		}

		/// <summary>
		/// Unlike lltoa, this maps 0 and negatives to -1 (infinite).
		/// </summary>
		public int xensu
		{
			get
			{
				if (_override != null)
				{
					return NormalizeInfinite(_override.lltoa);
				}

				return NormalizeInfinite(base.lltoa);
			}
		}

		public override int wxhyq
		{
			get
			{
				if (_override != null)
				{
					return _override.wxhyq;
				}

				return base.wxhyq;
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

		public void azfin(int value)
		{
			int timeout = NormalizeTimeout(value);
			// Both the first and second WithTimeouts arguments get the timeout and the third is
			// null; avtee sets only the first and dfsvx only the second.
			_override = _override == null ? WithTimeouts(timeout, timeout, null) : _override.WithTimeouts(timeout, timeout, null);
		}

		public void avtee(int value)
		{
			int timeout = NormalizeTimeout(value);
			_override = _override == null ? WithTimeouts(timeout, null, null) : _override.WithTimeouts(timeout, null, null);
		}

		public void dfsvx(int value)
		{
			int timeout = NormalizeTimeout(value);
			_override = _override == null ? WithTimeouts(null, timeout, null) : _override.WithTimeouts(null, timeout, null);
		}

		/// <summary>
		/// Rejects values below -1, maps -1 and 0 to -1, raises 1 to 999 to 1000, and keeps 1000
		/// and above: 250 becomes 1000, 0 becomes -1, and 5000 stays 5000.
		/// </summary>
		private static int NormalizeTimeout(int value)
		{
			if (value < -1)
			{
				throw dbrab.jsxtt("value", value, "Timeout is out of range of valid values.");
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

		/// <summary>
		/// Has no range check and no 1000 floor, unlike NormalizeTimeout: 1 stays 1 and -5 becomes
		/// -1.
		/// </summary>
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
