/*
 * A flag that threads can set and clear safely: setting or clearing tells whether this call
 * changed it, so only one caller wins each change.
 */
using System.Threading;

namespace galnovex
{
	internal sealed class yymrw
	{
		private int state;

		/// <summary>
		/// Whether the flag is set.
		/// </summary>
		public bool ybhbw
		{
			get { return Volatile.Read(ref state) != 0; }
		}

		/// <summary>
		/// Sets the flag; true only for the call that found it clear.
		/// </summary>
		public bool xwqpj()
		{
			return Interlocked.Exchange(ref state, 1) == 0;
		}

		/// <summary>
		/// Clears the flag; true only for the call that found it set.
		/// </summary>
		public bool cdccz()
		{
			return Interlocked.Exchange(ref state, 0) != 0;
		}
	}
}
