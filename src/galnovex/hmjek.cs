/*
 * Unsigned 24-bit integer, as TLS handshake lengths carry it: three bytes, high first on the wire.
 */
using System;

namespace galnovex
{
	internal struct hmjek
	{
		private const int MaxValue = 0xFFFFFF;

		private readonly byte high;
		private readonly byte middle;
		private readonly byte low;

		/// <summary>
		/// Takes the bytes from the least significant up.
		/// </summary>
		public hmjek(byte low, byte middle, byte high)
		{
			this.low = low;
			this.middle = middle;
			this.high = high;
		}

		/// <summary>Most significant byte.</summary>
		public byte tpimo
		{
			get { return high; }
		}

		/// <summary>Middle byte.</summary>
		public byte fvdlk
		{
			get { return middle; }
		}

		/// <summary>Least significant byte.</summary>
		public byte zizaw
		{
			get { return low; }
		}

		public static explicit operator int(hmjek value)
		{
			return (value.high << 16) | (value.middle << 8) | value.low;
		}

		/// <summary>
		/// Values outside 0 to 16777215 do not fit in three bytes and are rejected.
		/// </summary>
		public static explicit operator hmjek(int value)
		{
			if (value < 0 || value > MaxValue)
			{
				throw new OverflowException("Value does not fit in 24 bits.");
			}
			return new hmjek((byte)value, (byte)(value >> 8), (byte)(value >> 16));
		}

		public override string ToString()
		{
			return ((int)this).ToString();
		}
	}
}
