/*
 * One attribute (X.501; PKCS #9, PKCS #10): an OID and a SET OF values, each value kept as its
 * encoding. The decoder gets the OID for the first child and the whole SET for the second, which
 * bcyuv splits into the values. Encoding writes the values as a DER SET OF.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.IO;
using System.Security.Cryptography;
using galnovex;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class CryptographicAttributeNode : owhmv
	{
		private gadot oid;

		private hpylg valueSet;

		private List<byte[]> values;

		internal CryptographicAttributeNode()
		{
		}

		/// <summary>
		/// Creates an attribute with the given OID and encoded values.
		/// </summary>
		public CryptographicAttributeNode(ObjectIdentifier oid, byte[][] values)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");
			if (values == null)
				throw new ArgumentNullException("values");

			this.oid = new gadot(oid);
			this.values = new List<byte[]>(values);
		}

		/// <summary>
		/// Gets the OID of the attribute.
		/// </summary>
		public ObjectIdentifier Oid
		{
			get { return oid.ufnhq; }
		}

		/// <summary>
		/// Gets the encoded values of the attribute.
		/// </summary>
		public IList<byte[]> Values
		{
			get { return values; }
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					oid = new gadot();
					return oid;
				case 1:
					kpdfr.jrjjg(impwc.dpgtd, type, constructed);
					valueSet = new hpylg();
					return valueSet;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (oid == null)
				throw new CryptographicException("Attribute type not found.");
			if (valueSet == null)
				throw new CryptographicException("Attribute values not found.");

			values = new List<byte[]>();
			AsnReader reader = new AsnReader(valueSet.qkwyu, AsnEncodingRules.BER);
			AsnReader set = reader.ReadSetOf(true);
			reader.ThrowIfNotEmpty();
			while (set.HasData)
				values.Add(set.ReadEncodedValue().ToArray());
		}

		void owhmv.bbgut(gqxtn writer)
		{
			ArrayList items = new ArrayList();
			foreach (byte[] value in values)
				items.Add(new hpylg(value));

			// The values are sorted by their encodings as a DER SET OF.
			using (MemoryStream set = new MemoryStream())
			{
				gqxtn inner = new gqxtn(set);
				inner.nmlrk(impwc.dpgtd, items);
				inner.exwly();
				writer.mbjqr(new owhmv[] { oid, new hpylg(set.ToArray()) });
			}
		}
	}
}
