/*
 * Decrypts an incoming record in place and then strips and checks its padding and integrity code.
 * It returns the offset where the plaintext ends. Any decryption error is rethrown as
 * DecryptionFailed. Every padding or code mismatch ends in the same BadRecordMac error.
 */
using System;
using System.Security.Cryptography;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class qpull : vqvqn
	{
		private ICryptoTransform cipher;

		private int macSize;

		private bool isBlockCipher;

		private int blockSize;

		public qpull(IHashTransform hash, ICryptoTransform transform, bool blockCipher, TlsProtocol protocol)
			: base(hash, protocol)
		{
			cipher = transform;
			macSize = hash.HashSize / 8;
			blockSize = cipher.InputBlockSize;
			isBlockCipher = blockCipher;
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
			try
			{
				cipher.TransformBlock(record, 5, length - 5, record, 5);
			}
			catch (Exception ex)
			{
				throw new TlsException(mdqmh.vrsrf, ex);
			}
			int dataLength = length - macSize;
			bool invalid = false;
			// For a block cipher the last byte gives the padding length: with 53 bytes, a 20-byte
			// code and padding 7, dataLength = 53 - 20 - 8 = 25, so 20 bytes of content.
			if (isBlockCipher)
			{
				byte padding = record[length - 1];
				dataLength -= padding + 1;
				if (dataLength < 5)
				{
					throw new TlsException(mdqmh.xvbjm);
				}
				if (earbg >= TlsProtocol.TLS10)
				{
					for (int i = dataLength + macSize; i < length; i++)
					{
						if (record[i] != padding)
						{
							// Only sets a flag and does not stop, so a bad padding reaches the
							// code check and is reported with the same error.
							invalid = true;
						}
					}
				}
				if (earbg >= TlsProtocol.TLS11)
				{
					dataLength -= blockSize;
					if (dataLength < 5)
					{
						throw new TlsException(mdqmh.xvbjm);
					}
					// Removes the leading block by moving content and code left over it.
					Array.Copy(record, 5 + blockSize, record, 5, dataLength - 5 + macSize);
				}
			}
			// The header gets the plaintext length before fbpdp runs, so the expected code is
			// computed over that length.
			record[3] = (byte)(dataLength - 5 >> 8);
			record[4] = (byte)(dataLength - 5);
			byte[] expectedMac = fbpdp(record, 0, dataLength);
			for (int j = 0; j < macSize; j++)
			{
				if (record[dataLength + j] != expectedMac[j])
				{
					invalid = true;
				}
			}
			if (invalid)
			{
				throw new TlsException(mdqmh.xvbjm);
			}
			veaaf();
			return dataLength;
		}

		public override void ahrjn()
		{
			cipher.Dispose();
			base.ahrjn();
		}
	}
}
