using System;
using System.IO;
using Asn1Internal;
using Rebex.Internal;
using Rebex.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a certificate extension (RFC 5280): an OID, a critical flag and the encoded value.
	/// </summary>
	public class CertificateExtension : Asn1ElementBuilder, IAsn1Object, galnovex.IAsn1, galnovex.owhmv
	{
		private const int OidTag = 6;
		private const int BooleanTag = 1;
		private const int OctetStringTag = 4;

		private MemoryStream oid;
		private MemoryStream critical;
		private MemoryStream value;
		private MemoryStream current;

		internal CertificateExtension()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateExtension"/> class.
		/// </summary>
		/// <param name="oid">The extension's OID.</param>
		/// <param name="critical">Whether the extension is critical.</param>
		/// <param name="value">The encoded value of the extension.</param>
		public CertificateExtension(ObjectIdentifier oid, bool critical, byte[] value)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");
			if (value == null)
				throw new ArgumentNullException("value");

			this.oid = ContentOf(oid.Encode());
			this.critical = new MemoryStream(new byte[] { (byte)(critical ? 0xFF : 0x00) });
			this.value = new MemoryStream(value);
		}

		/// <summary>
		/// Gets the extension's OID.
		/// </summary>
		public string Oid
		{
			get
			{
				if (oid == null)
					return null;
				Asn1Writer writer = new Asn1Writer();
				byte[] content = oid.ToArray();
				writer.WritePrimitive(Asn1Tag.ObjectIdentifier, content, 0, content.Length);
				return ObjectIdentifier.Parse(writer.ToArray()).Value;
			}
		}

		/// <summary>
		/// Gets whether the extension is critical; an absent flag means not critical.
		/// </summary>
		public bool Critical
		{
			get
			{
				if (critical == null || critical.Length == 0)
					return false;
				return critical.ToArray()[0] != 0;
			}
		}

		/// <summary>
		/// Gets the encoded value of the extension.
		/// </summary>
		public byte[] Value
		{
			get { return value == null ? null : value.ToArray(); }
		}

		Asn1ElementBuilder Asn1ElementBuilder.AddNewElement(Asn1Flags flags, bool constructed, int tag)
		{
			// The fields of an extension are primitive; a constructed or unknown one is skipped.
			if (constructed)
				return null;

			switch (tag)
			{
				case OidTag:
					current = oid = new MemoryStream();
					return this;
				case BooleanTag:
					current = critical = new MemoryStream();
					return this;
				case OctetStringTag:
					current = value = new MemoryStream();
					return this;
				default:
					return null;
			}
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			return null;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			// The content of the field that AddNewElement announced last.
			if (current != null)
				current.Write(buffer, offset, count);
		}

		void IAsn1Object.Finish()
		{
		}

		/// <summary>
		/// Writes the extension as a SEQUENCE of its OID, the critical flag (only when set, as DER
		/// leaves out a default) and the value as an OCTET STRING.
		/// </summary>
		void IAsn1Object.Encode(Asn1Writer writer)
		{
			Asn1Writer inner = new Asn1Writer();
			byte[] oidContent = oid.ToArray();
			inner.WritePrimitive(Asn1Tag.ObjectIdentifier, oidContent, 0, oidContent.Length);
			if (Critical)
				inner.WritePrimitive(Asn1Tag.Boolean, new byte[] { 0xFF }, 0, 1);
			byte[] valueContent = Value ?? new byte[0];
			inner.WritePrimitive(Asn1Tag.OctetString, valueContent, 0, valueContent.Length);
			writer.WriteElement(new byte[] { 0x30 }, inner.ToArray());
		}

		void galnovex.IAsn1.Accept(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			galnovex.Asn1Decoder.Accept(galnovex.Asn1NestingMode.Sequence, mode, isProtected);
			oid = critical = value = current = null;
		}

		/// <summary>
		/// Picks the field by the child's universal tag, as AddNewElement does, and lets the
		/// child write its content into it.
		/// </summary>
		galnovex.IAsn1 galnovex.IAsn1.ResolveObject(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			if (((Asn1ElementBuilder)this).AddNewElement(default(Asn1Flags), isProtected, (int)mode) == null)
				return null;

			return new FieldContent(current);
		}

		void galnovex.IAsn1.OnDecoded(byte[] data, int index, int length)
		{
		}

		void galnovex.IAsn1.ComposeOut()
		{
			if (oid == null)
				throw new System.Security.Cryptography.CryptographicException("Extension OID not found.");
			if (value == null)
				throw new System.Security.Cryptography.CryptographicException("Extension value not found.");
		}

		void galnovex.IAsn1.Explode(galnovex.Asn1Tamer target)
		{
			((IAsn1Object)this).Encode(target.Writer);
		}

		void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int index)
		{
			galnovex.kpdfr.jrjjg(galnovex.impwc.nrdnv, type, constructed);
			oid = critical = value = current = null;
		}

		/// <summary>
		/// Picks the field by the child's universal tag, as AddNewElement does.
		/// </summary>
		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int index)
		{
			if (((Asn1ElementBuilder)this).AddNewElement(default(Asn1Flags), constructed, (int)type) == null)
				return null;

			return new FieldContent(current);
		}

		void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void galnovex.owhmv.bcyuv()
		{
			((galnovex.IAsn1)this).ComposeOut();
		}

		void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
		{
			writer.WriteEncoded(Asn1Writer.Encode(this));
		}

		/// <summary>
		/// Collects the content of one primitive field of an extension.
		/// </summary>
		private sealed class FieldContent : galnovex.IAsn1, galnovex.owhmv
		{
			private readonly MemoryStream target;

			public FieldContent(MemoryStream target)
			{
				this.target = target;
			}

			void galnovex.IAsn1.Accept(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
			}

			galnovex.IAsn1 galnovex.IAsn1.ResolveObject(galnovex.Asn1NestingMode mode, bool isProtected, int tagNumber)
			{
				return null;
			}

			void galnovex.IAsn1.OnDecoded(byte[] data, int index, int length)
			{
				target.Write(data, index, length);
			}

			void galnovex.IAsn1.ComposeOut()
			{
			}

			void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int index)
			{
			}

			galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int index)
			{
				return null;
			}

			void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
			{
				target.Write(buffer, offset, count);
			}

			void galnovex.owhmv.bcyuv()
			{
			}

			void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
			{
				throw new NotSupportedException();
			}
		}

		private static MemoryStream ContentOf(byte[] der)
		{
			int pos = 1;
			int length = der[pos++];
			if (length > 0x7F)
				pos += length & 0x7F;
			return new MemoryStream(der, pos, der.Length - pos);
		}
	}
}
