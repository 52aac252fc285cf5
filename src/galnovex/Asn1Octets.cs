using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// An ASN.1 BIT STRING that holds whole octets, such as a signature value. The first content
	/// byte gives the number of unused bits in the last octet and is kept as read.
	/// </summary>
	internal class Asn1Octets : IAsn1
	{
		private System.IO.MemoryStream content;

		public Asn1Octets()
		{
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			Asn1Decoder.Accept(Asn1NestingMode.BitString, mode, isProtected);
			if (isProtected)
				throw new CryptographicException("Constructed BIT STRING is not supported.");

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

		void IAsn1.ComposeOut()
		{
			byte[] data = this.content.ToArray();
			if (data.Length == 0 || data[0] > 7 || (data.Length == 1 && data[0] != 0))
				throw new CryptographicException("Invalid ASN.1 BIT STRING.");
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			if (this.content == null)
				throw new CryptographicException("The BIT STRING has no value.");

			byte[] data = this.content.ToArray();
			target.WritePrimitive(Asn1NestingMode.BitString, data);
		}
	}
}
