/*
 * An HKDF label: its raw text and its ASCII bytes.
 */
namespace galnovex
{
	using System;
	using System.Text;

	/// <summary>
	/// Wraps an HKDF label as its raw text plus its ASCII bytes. Only the string constructor sets
	/// IsValid, so a default instance is invalid and converting it to bytes fails the assertion.
	/// </summary>
	internal struct HkdfLabel : IEquatable<HkdfLabel>
	{
		[twiit]
		private static Func<string, twqcv<byte>> labelEncoder;

		[twiit]
		private string rawLabel;

		[twiit]
		private twqcv<byte> encodedValue;

		[twiit]
		private bool isValid;

		static HkdfLabel()
		{
			labelEncoder = EncodeLabel;
			// The encoder is passed through mmmph.nmxfl once at type load and the result is what
			// every constructor call uses.
			labelEncoder = mmmph.nmxfl<twqcv<byte>, string>(labelEncoder);
		}

		public HkdfLabel(string rawLabel)
		{
			// Clears all fields first, so a struct constructor can assign them in any order.
			this = default(HkdfLabel);
			if (rawLabel == null)
			{
				throw new ArgumentNullException("rawLabel");
			}
			this.rawLabel = rawLabel;
			// The encoding is done once here and not on each read of Value.
			encodedValue = labelEncoder(rawLabel);
			isValid = true;
		}

		public bool IsValid
		{
			get
			{
				return isValid;
			}
		}

		public twqcv<byte> Value
		{
			get
			{
				return encodedValue;
			}
		}

		public string RawLabel
		{
			get
			{
				// A default instance has a null label, so this stays printable and keeps Equals
				// from throwing.
				return rawLabel ?? "<Null>";
			}
		}

		public static implicit operator twqcv<byte>(HkdfLabel label)
		{
			label.AssertIsValid();
			return label.Value;
		}

		public bool Equals(HkdfLabel other)
		{
			// Equality compares the raw text while GetHashCode hashes the encoded bytes. Because
			// the encoding is ASCII, labels differing only in non-ASCII characters compare unequal
			// but can share a hash.
			return RawLabel.Equals(other.RawLabel);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is HkdfLabel && Equals((HkdfLabel)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public void AssertIsValid()
		{
			if (!IsValid)
			{
				mvphh.xvcdw<HkdfLabel>();
			}
		}

		/// <summary>
		/// Encoding.ASCII replaces characters above 127 with '?', so non-ASCII labels lose
		/// information.
		/// </summary>
		private static twqcv<byte> EncodeLabel(string label)
		{
			return (twqcv<byte>)Encoding.ASCII.GetBytes(label);
		}

		public override string ToString()
		{
			return vsbil.necsc("IsValid: {0}, RawLabel: {1}, Value: {2}", IsValid, RawLabel, Value);
		}
	}
}
