using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// An ASN.1 BIT STRING that holds whole octets, such as a signature value. The first content
	/// byte gives the number of unused bits in the last octet and is kept as read.
	/// </summary>
	internal class Asn1Octets : IAsn1
	{
		private byte[] content;
		private int length;

		public Asn1Octets()
		{
		}

		void IAsn1.Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			Asn1Decoder.Accept(Asn1NestingMode.BitString, mode, isProtected);
			if (isProtected)
				throw new CryptographicException("Constructed BIT STRING is not supported.");

			this.content = new byte[0];
			this.length = 0;
		}

		IAsn1 IAsn1.ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			return null;
		}

		void IAsn1.OnDecoded(byte[] data, int index, int length)
		{
			if (this.length + length > this.content.Length)
				System.Array.Resize(ref this.content, this.length + length);

			System.Buffer.BlockCopy(data, index, this.content, this.length, length);
			this.length += length;
		}

		void IAsn1.ComposeOut()
		{
			if (this.length == 0 || this.content[0] > 7 || (this.length == 1 && this.content[0] != 0))
				throw new CryptographicException("Invalid ASN.1 BIT STRING.");
		}

		void IAsn1.Explode(Asn1Tamer target)
		{
			if (this.content == null)
				throw new CryptographicException("The BIT STRING has no value.");

			byte[] data = new byte[this.length];
			System.Buffer.BlockCopy(this.content, 0, data, 0, this.length);
			target.WritePrimitive(Asn1NestingMode.BitString, data);
		}
	}
}
