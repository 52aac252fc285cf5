/*
 * Value type holding a content type, a message type and a usable byte count, with a static length
 * limit and member-wise equality.
 */
using System;

namespace galnovex
{
	internal struct tmiuf : IEquatable<tmiuf>
	{
		[twiit]
		private idujr contentType;

		[twiit]
		private wiwjy handshakeMessageType;

		[twiit]
		private ushort lengthBytesUsable;

		public tmiuf(idujr contentType, wiwjy handshakeMessageType, ushort lengthBytesUsable)
		{
			this.contentType = contentType;
			this.handshakeMessageType = handshakeMessageType;
			this.lengthBytesUsable = lengthBytesUsable;
		}

		public idujr kfjdd
		{
			get { return contentType; }
		}

		public wiwjy hgmwb
		{
			get { return handshakeMessageType; }
		}

		public ushort uvlat
		{
			get { return lengthBytesUsable; }
		}

		/// <summary>
		/// Accepts lengths up to and including 16640; 16641 is rejected.
		/// </summary>
		public static bool dpbfa(ushort length)
		{
			return length <= 16640;
		}

		public bool Equals(tmiuf other)
		{
			return kfjdd == other.kfjdd && hgmwb == other.hgmwb && uvlat == other.uvlat;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is tmiuf && Equals((tmiuf)obj);
		}

		public override int GetHashCode()
		{
			// Multiply-by-397 and XOR over the same three members Equals compares; unchecked lets
			// overflow wrap.
			unchecked
			{
				int result = (int)kfjdd;
				result = (result * 397) ^ (int)hgmwb;
				result = (result * 397) ^ uvlat.GetHashCode();
				return result;
			}
		}
	}
}
