/*
 * Holds, sizes, writes and reads a certificate-request handshake message made of certificate
 * types, an optional signature-algorithm list and issuer distinguished names. One constructor
 * fills the fields for sending, and the other parses them from received bytes. gzqss must be read
 * first so the caller can size a buffer, and irclw then fills that buffer in the same layout the
 * parsing constructor reads.
 */
using System;
using System.Collections.Generic;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class CertificateRequestMessage : TlsHandshakeMessage
	{
		private byte[] certificateTypes;

		/// <summary>
		/// Each entry packs a hash code in the high byte and a signature code in the low byte. It
		/// stays null unless the protocol is Tls12 or newer, and a null value leaves the whole
		/// field out of both the size and the output.
		/// </summary>
		private ushort[] signatureAlgorithms;

		private DistinguishedName[] authorities;

		/// <summary>
		/// Gets the certificate types.
		/// </summary>
		public byte[] CertificateTypes => certificateTypes;

		/// <summary>
		/// Gets the signature algorithms (hash code in the high byte), or null before TLS 1.2.
		/// </summary>
		public ushort[] SignatureAlgorithms => signatureAlgorithms;

		public DistinguishedName[] urrgw
		{
			get
			{
				return authorities;
			}
		}

		/// <summary>
		/// Counts the four header bytes, then each length-prefixed part. For example, two
		/// certificate types, no algorithms and one 30-byte name give 4 + 3 + 2 + 32 = 41.
		/// </summary>
		public override int gzqss
		{
			get
			{
				int l = 4;
				l += 1 + certificateTypes.Length;
                if (signatureAlgorithms != null)
                {
                    l += 2 + signatureAlgorithms.Length * 2;
                }
				l += 2;
				for (int i = 0; i < authorities.Length; i++)
				{
					l += authorities[i].ToArray().Length + 2;
				}
				return l;
			}
		}

		/// <summary>
		/// Writes the message at offset p1, so p0 needs at least gzqss bytes from there. The first
		/// four bytes are left to base.irclw.
		/// </summary>
		public override void irclw(byte[] p0, int p1)
		{
			base.irclw(p0, p1);
			p1 = p1 + 4;
			p0[p1] = (byte)certificateTypes.Length;
			p1++;
			certificateTypes.CopyTo(p0, p1);
			p1 = p1 + certificateTypes.Length;
            int len, i;
            if (signatureAlgorithms != null)
            {
                len = signatureAlgorithms.Length * 2;
                p0[p1] = (byte)((len >> 8) & 0xff);
                p0[p1 + 1] = (byte)(len & 0xff);
                p1 = p1 + 2;
                for (i = 0; i < signatureAlgorithms.Length; i++)
                {
                    // Big-endian order, high byte first, matching how the parsing constructor
                    // rebuilds each value.
                    p0[p1] = (byte)(signatureAlgorithms[i] >> 8);
                    p0[p1 + 1] = (byte)(signatureAlgorithms[i] & 0xff);
                    p1 = p1 + 2;
                }
            }

			// Reserves the two-byte total length of the name list, because that total is known
			// only after every name is written.
			p1 += 2;
			int p3 = p1;
			for (int j = 0; j < authorities.Length; j++)
			{
				byte[] array = authorities[j].ToArray();
				p0[p1] = (byte)((array.Length >> 8) & 0xff);
				p0[p1 + 1] = (byte)(array.Length & 0xff);
				p1 = p1 + 2;
				array.CopyTo(p0, p1);
				p1 = p1 + array.Length;
			}
			// p1 now holds the byte count of all name entries, including their own two-byte
			// prefixes, and it goes into the reserved slot.
			p1 -= p3;
			p0[p3 - 2] = (byte)((p1 >> 8) & 0xff);
			p0[p3 - 1] = (byte)(p1 & 0xff);
		}

        public CertificateRequestMessage(DistinguishedName[] p0, TlsProtocol p1)
			: base(nuqfi.rpcaw)
		{
			authorities = p0;
			certificateTypes = new byte[]
            {
                1,
				2
            };

            // TLS 1.2: also send signature and hash algorithms
            if (p1 >= TlsProtocol.TLS12) 
            {
                signatureAlgorithms = new ushort[]
                {
                    (2 << 8) | 1,  // SHA1_RSA
                    (4 << 8) | 1,  // SHA256_RSA
                    (5 << 8) | 1,  // SHA384_RSA
                    (6 << 8) | 1,  // SHA512_RSA
                    (2 << 8) | 2   // SHA1_DSA
                };
            }
        }

		/// <summary>
		/// Parses p2 bytes starting at p1, skipping the four-byte header. Each check compares
		/// against the end p1 + p2 and throws a DecodeError TlsException when a length runs past
		/// it.
		/// </summary>
		public CertificateRequestMessage(byte[] p0, int p1, int p2, TlsProtocol p3)
			: base(nuqfi.rpcaw)
		{
			int i = p1 + 4;
			if (p1 + p2 < i + 1)
			{
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
			}
			int num = (int)p0[i];
			i++;
			if (p1 + p2 < i + num)
			{
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
			}
			certificateTypes = new byte[num];
			Array.Copy(p0, i, certificateTypes, 0, num);
			i += num;
			if (p3 >= TlsProtocol.TLS12)
			{
				if (p1 + p2 < i + 2)
				{
					throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
				}
				num = (int)((int)p0[i] * 256 + (int)p0[i + 1]);
				i += 2;
				// An odd byte count cannot be split into two-byte entries, so it is rejected.
				if (p1 + p2 < i + num || (num & 1) != 0)
				{
					throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
				}
				num /= 2;
				signatureAlgorithms = new ushort[num];
				for (int j = 0; j < num; j++)
				{
					signatureAlgorithms[j] = (ushort)((int)p0[i] * 256 + (int)p0[i + 1]);
					i += 2;
				}
			}
			if (p1 + p2 < i + 2)
			{
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
			}
			num = (int)((int)p0[i] * 256 + (int)p0[i + 1]);
			i += 2;
			// num2 marks where the name list ends, and each entry advances i by its two-byte
			// prefix plus its length.
			int num2 = i + num;
			List<DistinguishedName> list = new List<DistinguishedName>();
			while (i < num2)
			{
				if (p1 + p2 < i + 2)
				{
                    throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
				}
				num = (int)((int)p0[i] * 256 + (int)p0[i + 1]);
				if (p1 + p2 < i + 2 + num)
				{
					throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "CertificateRequest"));
				}
				byte[] p4 = new byte[num];
				Array.Copy(p0, i + 2, p4, 0, num);
				DistinguishedName item = new DistinguishedName(p4);
				list.Add(item);
				i += 2 + num;
			}
			authorities = list.ToArray();
		}
	}
}
