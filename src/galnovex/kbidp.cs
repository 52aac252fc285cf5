/*
 * Adds the integrity code to an outgoing record and encrypts it in place, working on a buffer
 * whose first five bytes are the record header. The code comes from the base class's fbpdp and is
 * written right after the content. A block cipher then also gets padding, and for TLS 1.1 and 1.2
 * a leading block. A stream cipher gets neither. The header length is then rewritten to the
 * encrypted size. The buffer must have room for all the bytes added.
 */
using System;
using System.Security.Cryptography;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class kbidp : vqvqn
	{
		private ICryptoTransform cipher;

		private bool isBlockCipher;

		private int blockSize;

		public kbidp(IHashTransform hash, ICryptoTransform transform, bool blockCipher, TlsProtocol protocol)
			: base(hash, protocol)
		{
			cipher = transform;
			isBlockCipher = blockCipher;
			blockSize = cipher.InputBlockSize;
		}

		public override ICryptoTransform zuibc
		{
			get
			{
				return cipher;
			}
		}

		public override int wtekc(byte[] record, int length)
		{
			byte[] mac = fbpdp(record, 0, length);
			int padding, total;
			if (isBlockCipher)
			{
				// Pads so that content, code and the length byte fill whole blocks: with a 16-byte
				// block, 20 content bytes and a 20-byte code, 41 % 16 = 9, so padding = 7 and
				// total = 25 + 20 + 1 + 7 = 53.
				padding = (blockSize - (length - 5 + mac.Length + 1) % blockSize) % blockSize;
				total = length + mac.Length + 1 + padding;
				Array.Copy(mac, 0, record, length, mac.Length);
				switch (earbg)
				{
				case TlsProtocol.SSL30:
					nizzg.kckel(record, length + mac.Length, padding);
					record[length + mac.Length + padding] = (byte)padding;
					break;
				case TlsProtocol.TLS12:
				case TlsProtocol.TLS11:
				case TlsProtocol.TLS10:
					// Moves content and code one block to the right to open a gap at offset 5,
					// which kckel fills and which is encrypted with the rest.
					if (earbg != TlsProtocol.TLS10)
					{
						Array.Copy(record, 5, record, 5 + blockSize, length - 5 + mac.Length);
						length += blockSize;
						total += blockSize;
						nizzg.kckel(record, 5, blockSize);
					}
					int i = 0;
					// Writes padding + 1 bytes, all equal to padding, so the final length byte
					// matches the padding bytes before it.
					while (i <= padding)
					{
						record[length + mac.Length + i] = (byte)padding;
						i++;
					}
					break;
				}
				cipher.TransformBlock(record, 5, total - 5, record, 5);
			}
			else
			{
				total = length + mac.Length;
				cipher.TransformBlock(record, 5, length - 5, record, 5);
				// The code is encrypted from its own array straight into the buffer after the
				// content, in the same cipher stream.
				cipher.TransformBlock(mac, 0, mac.Length, record, length);
			}
			record[3] = (byte)(total - 5 >> 8);
			record[4] = (byte)(total - 5);
			veaaf();
			return total;
		}

		public override void ahrjn()
		{
			cipher.Dispose();
			base.ahrjn();
		}
	}
}
