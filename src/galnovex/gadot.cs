/*
 * Holds one ASN.1 OBJECT IDENTIFIER for a decoder and the gqxtn encoder. Decoding goes through
 * mukxj, which accepts only a primitive tag 6, then tbfyx, which gives no child nodes, then izzcn,
 * which rebuilds tag, length and contents so ObjectIdentifier.Parse can read them. bbgut writes
 * the result of oid.ToArray unchanged.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// ASN.1 OBJECT IDENTIFIER node holding an ObjectIdentifier.
	/// </summary>
	internal class gadot : owhmv
	{
		private const int ObjectIdentifierTag = 6;

		private ObjectIdentifier oid;

		/// <summary>
		/// Creates a blank node to be filled by a decoder.
		/// </summary>
		public gadot()
		{
		}

		/// <summary>
		/// Creates a node holding the given identifier.
		/// </summary>
		public gadot(ObjectIdentifier oid)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");
			this.oid = oid;
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public ObjectIdentifier ufnhq
		{
			get { return oid; }
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			if (constructed || (int)type != ObjectIdentifierTag)
				throw new CryptographicException("Unexpected ASN.1 element type.");
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			// The limit of 65535 keeps the rebuilt length within two bytes.
			if (count == 0 || count > 0xFFFF)
				throw new CryptographicException("Invalid ASN.1 OBJECT IDENTIFIER value.");

			byte[] encoded;
			if (count < 0x80)
			{
				encoded = new byte[2 + count];
				encoded[1] = (byte)count;
				Array.Copy(buffer, offset, encoded, 2, count);
			}
			else
			{
				// Example: 200 bytes give 0x81 0xC8, and 300 bytes give 0x82 0x01 0x2C.
				int lengthBytes = count < 0x100 ? 1 : 2;
				encoded = new byte[2 + lengthBytes + count];
				encoded[1] = (byte)(0x80 | lengthBytes);
				if (lengthBytes == 2)
					encoded[2] = (byte)(count >> 8);
				encoded[1 + lengthBytes] = (byte)count;
				Array.Copy(buffer, offset, encoded, 2 + lengthBytes, count);
			}
			encoded[0] = ObjectIdentifierTag;

			try
			{
				// A FormatException is rethrown as a CryptographicException, which is what the
				// other checks throw.
				oid = ObjectIdentifier.Parse(encoded);
			}
			catch (FormatException x)
			{
				throw new CryptographicException("Invalid ASN.1 OBJECT IDENTIFIER value.", x);
			}
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{
			if (oid == null)
				throw new InvalidOperationException("The object identifier is not set.");
			writer.WriteEncoded(oid.ToArray());
		}
	}
}
