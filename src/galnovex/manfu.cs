/*
 * Value wrapper for an encrypted record's bytes that always reports content type ckfrg and message
 * type sdien, and compares and hashes by the bytes alone.
 */
using System;

namespace galnovex
{
	internal struct manfu : IEquatable<manfu>
	{
		[twiit]
		private twqcv<byte> encryptedRecord;

		public manfu(twqcv<byte> encryptedRecord)
		{
			this = default(manfu);

			// A payload with aiiww false is rejected, though default(manfu) skips this check.
			if (!encryptedRecord.aiiww)
			{
				throw new ArgumentNullException("encryptedRecord");
			}
			this.encryptedRecord = encryptedRecord;
		}

		public idujr ddnjv
		{
			get { return idujr.ckfrg; }
		}

		public wiwjy cskor
		{
			get { return wiwjy.sdien; }
		}

		public ushort wicml
		{
			// Lengths over 65535 wrap on the ushort cast.
			get { return (ushort)ivabd.Length; }
		}

		public twqcv<byte> ivabd
		{
			get { return encryptedRecord; }
		}

		public bool Equals(manfu other)
		{
			return ivabd.Equals(other.ivabd);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is manfu && Equals((manfu)obj);
		}

		public override int GetHashCode()
		{
			return ivabd.GetHashCode();
		}
	}
}
