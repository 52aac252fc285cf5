using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// An ASN.1 ENUMERATED value, encoded like an INTEGER under its own tag.
	/// </summary>
	internal class Asn1Enumerated : IAsn1
	{
		private int? value;
		private System.IO.MemoryStream content;

		public Asn1Enumerated()
		{
		}

		public Asn1Enumerated(int value)
		{
			this.value = value;
		}

		/// <summary>
		/// Gets the value, or null when none has been set or decoded.
		/// </summary>
		public int? Value
		{
			get { return this.value; }
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			Asn1Decoder.Accept(Asn1NestingMode.Enumerated, mode, isProtected);
			this.value = null;
			this.content = new System.IO.MemoryStream();
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return null;
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			this.content.Write(data, index, length);
		}

		/// <summary>
		/// Reads the two's complement contents, which must fit in 32 bits.
		/// </summary>
		void IAsn1.ComposeOut()
		{
			byte[] data = this.content.ToArray();
			if (data.Length == 0 || data.Length > 4)
				throw new CryptographicException("Invalid ASN.1 ENUMERATED value.");

			int result = (data[0] & 0x80) != 0 ? -1 : 0;
			for (int i = 0; i < data.Length; i++)
				result = (result << 8) | data[i];
			this.value = result;
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			if (this.value == null)
				throw new CryptographicException("The ENUMERATED has no value.");

			target.WritePrimitive(Asn1NestingMode.Enumerated, new Asn1Internal.Asn1Integer(this.value.Value).Value);
		}
	}
}
