/*
 * Value type for a message's content type, message type and payload bytes, compared and hashed
 * over all three.
 */
using System;

namespace galnovex
{
	internal struct vghjf : IEquatable<vghjf>
	{
		[twiit]
		private idujr contentType;

		[twiit]
		private wiwjy handshakeMessageType;

		[twiit]
		private twqcv<byte> handshakePayload;

		public vghjf(idujr contentType, twqcv<byte> handshakePayload, wiwjy handshakeMessageType)
			: this()
		{
			// contentType goes through ryxku.xbygd before any field is assigned; : this() has
			// already zeroed the fields.
			ryxku.xbygd(contentType);

			this.contentType = contentType;
			this.handshakePayload = handshakePayload;
			this.handshakeMessageType = handshakeMessageType;
		}

		public idujr tsdhe
		{
			get { return contentType; }
		}

		public wiwjy khdse
		{
			get { return handshakeMessageType; }
		}

		public ushort ueruk
		{
			// Payload lengths above 65535 wrap, so 65536 bytes report 0.
			get { return (ushort)flvmx.Length; }
		}

		public twqcv<byte> flvmx
		{
			get { return handshakePayload; }
		}

		public bool Equals(vghjf other)
		{
			return tsdhe == other.tsdhe && khdse == other.khdse && flvmx.Equals(other.flvmx);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is vghjf && Equals((vghjf)obj);
		}

		public override int GetHashCode()
		{
			// Same multiply-by-397 and XOR scheme as tmiuf, with the payload's hash as the third
			// member.
			unchecked
			{
				int result = (int)tsdhe;
				result = (result * 397) ^ (int)khdse;
				result = (result * 397) ^ flvmx.GetHashCode();
				return result;
			}
		}
	}
}
