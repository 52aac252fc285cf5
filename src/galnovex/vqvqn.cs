/*
 * Base of the record classes that protect a record with an integrity code and a cipher transform.
 * fbpdp computes the code of a record from the sequence number, the header and the content; the
 * hash transform is keyed already, and veaaf moves on to the next record's sequence number.
 */
using System;
using System.Security.Cryptography;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal abstract class vqvqn : efuzd
	{
		private readonly IHashTransform hash;

		private readonly TlsProtocol protocol;

		private readonly byte[] macHeader = new byte[13];

		private long sequenceNumber;

		public vqvqn(IHashTransform hash, TlsProtocol protocol)
		{
			this.hash = hash;
			this.protocol = protocol;
		}

		protected TlsProtocol earbg
		{
			get
			{
				return protocol;
			}
		}

		public abstract ICryptoTransform zuibc
		{
			get;
		}

		/// <summary>
		/// Computes the code over the sequence number, the content type, the version (left out in
		/// SSL 3.0), the content length from the header and the content from offset + 5 up to
		/// length.
		/// </summary>
		protected byte[] fbpdp(byte[] record, int offset, int length)
		{
			aqjgp.zutbe(macHeader, 0, sequenceNumber);
			macHeader[8] = record[offset];
			hash.Reset();
			hash.Process(macHeader, 0, 9);
			if (protocol != TlsProtocol.SSL30)
			{
				hash.Process(record, offset + 1, 2);
			}
			hash.Process(record, offset + 3, 2);
			hash.Process(record, offset + 5, length - offset - 5);
			byte[] mac = hash.GetHash();
			hash.Reset();
			return mac;
		}

		protected void veaaf()
		{
			sequenceNumber++;
		}

		public override void ahrjn()
		{
			hash.Dispose();
		}
	}
}
