/*
 * Pairs a vghjf message with an extra int count, overflow, which suftr adds to the payload length.
 */
using System;

namespace galnovex
{
	internal struct wklnl : IEquatable<wklnl>
	{
		[twiit]
		private int overflow;

		[twiit]
		private vghjf message;

		public wklnl(vghjf message, int overflow)
			: this()
		{
			this.message = message;
			this.overflow = overflow;
		}

		public twqcv<byte> wyugl
		{
			get { return message.flvmx; }
		}

		public idujr clhrj
		{
			get { return message.tsdhe; }
		}

		public int eajwx
		{
			get { return overflow; }
		}

		/// <summary>
		/// 100 payload bytes with overflow 20 give 120.
		/// </summary>
		public int suftr
		{
			get { return wyugl.Length + eajwx; }
		}

		public vghjf hhheg
		{
			get { return message; }
		}

		public bool Equals(wklnl other)
		{
			// Compares only payload, content type and overflow, so values that differ just in the
			// message's handshake type are equal; GetHashCode uses the same three.
			return wyugl.Equals(other.wyugl) && clhrj == other.clhrj && eajwx.Equals(other.eajwx);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is wklnl && Equals((wklnl)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int result = wyugl.GetHashCode();
				result = (result * 397) ^ (int)clhrj;
				result = (result * 397) ^ eajwx.GetHashCode();
				return result;
			}
		}
	}
}
