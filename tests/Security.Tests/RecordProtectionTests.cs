using System;
using System.Security.Cryptography;
using System.Text;
using galnovex;
using Xunit;

namespace Security.Tests
{
	public class RecordProtectionTests
	{
		[Theory]
		[InlineData(16)]
		[InlineData(32)]
		[InlineData(0)]
		public void SealedTls13RecordsOpenWithDotNetAndTamperedOnesAreRefused(int aesKeyLength)
		{
			bool chaCha = aesKeyLength == 0;
			byte[] key = new byte[chaCha ? 32 : aesKeyLength];
			for (int i = 0; i < key.Length; i++)
				key[i] = (byte)(3 * i + 1);
			byte[] iv = Convert.FromHexString("5d313eb2671276ee13000b30");
			byte[] content = Encoding.ASCII.GetBytes("GET / HTTP/1.1\r\n\r\n");

			// The sealer and opener as the TLS 1.3 cipher table builds them for the suite.
			var sealer = new qphye(chaCha ? (tkgch)new zsdzb((byte[])key.Clone()) : wlddy.yrndo(key, 16, 16));
			sealer.zgore(new ssftc(iv));
			var opener = new yguvg(chaCha ? (oqpby)new pmaak((byte[])key.Clone()) : wlddy.kznex(key, 16, 16));
			opener.kynjf(new ssftc(iv));
			for (ulong sequence = 0; sequence < 2; sequence++)
			{
				// An application_data record as the record writer lays it out: header, content,
				// inner content type, tag; sealed in place with the header as associated data.
				int innerLength = content.Length + 1;
				byte[] record = new byte[5 + innerLength + 16];
				record[0] = 23;
				record[1] = 3;
				record[2] = 3;
				record[3] = (byte)((innerLength + 16) >> 8);
				record[4] = (byte)(innerLength + 16);
				content.CopyTo(record, 5);
				record[5 + content.Length] = 23;
				byte[] header = record.AsSpan(0, 5).ToArray();
				var inner = new twqcv<byte>(record, 5, innerLength);
				nemqc.jbfnp(sealer.guimo, sealer.lyzqb, sequence);
				sealer.drcpo(inner, inner, sealer.lyzqb, new twqcv<byte>(record, 5 + innerLength, 16), header);

				// RFC 8446 5.3: the sequence number, left-padded to the IV length, XORed with the IV.
				byte[] nonce = (byte[])iv.Clone();
				for (int i = 0; i < 8; i++)
					nonce[nonce.Length - 1 - i] ^= (byte)(sequence >> (8 * i));
				byte[] cipherText = record.AsSpan(5, innerLength).ToArray();
				byte[] tag = record.AsSpan(5 + innerLength).ToArray();
				byte[] plainText = new byte[innerLength];
				Open(chaCha, key, nonce, cipherText, tag, plainText, header);
				Assert.Equal(content, plainText.AsSpan(0, content.Length).ToArray());
				Assert.Equal(23, plainText[content.Length]);

				// The project's own opener accepts the record and, like .NET, refuses it once a
				// byte is changed.
				byte[] copy = (byte[])cipherText.Clone();
				nemqc.jbfnp(opener.guimo, opener.lyzqb, sequence);
				opener.ycixp(copy, copy, opener.lyzqb, tag, header);
				Assert.Equal(plainText, copy);
				cipherText[3] ^= 1;
				Assert.ThrowsAny<CryptographicException>(() => Open(chaCha, key, nonce, cipherText, tag, plainText, header));
				Assert.ThrowsAny<CryptographicException>(() => opener.ycixp(cipherText, cipherText, opener.lyzqb, tag, header));
			}
		}

		private static void Open(bool chaCha, byte[] key, byte[] nonce, byte[] cipherText, byte[] tag, byte[] plainText, byte[] associatedData)
		{
			if (chaCha)
			{
				using (var aead = new System.Security.Cryptography.ChaCha20Poly1305(key))
					aead.Decrypt(nonce, cipherText, tag, plainText, associatedData);
			}
			else
			{
				using (var aead = new AesGcm(key, 16))
					aead.Decrypt(nonce, cipherText, tag, plainText, associatedData);
			}
		}

		[Fact]
		public void ServerHandshakeWriteKeyAndIvComeOutAsRfc8448Lists()
		{
			// RFC 8448, simple 1-RTT: the server handshake traffic secret and the write key and
			// IV expanded from it (HKDF-Expand-Label "key"/"iv", empty context, SHA-256).
			byte[] secret = Convert.FromHexString("b67b7d690cc16c4e75e54213cb2d37b4e9c912bcded9105d42befd59d391ad38");
			var hash = Rebex.Security.Cryptography.HashingAlgorithmId.SHA256;

			qebve key = cbdtl.rnpsa(new qebve(secret), azhqy.KeyLabel, new pekls(twqcv<byte>.nmkwy), 16, hash);
			qebve iv = cbdtl.rnpsa(new qebve(secret), azhqy.IvLabel, new pekls(twqcv<byte>.nmkwy), 12, hash);

			Assert.Equal("3fce516009c21727d0f2e4e86ee403bc", Convert.ToHexString(key.vjogk.bavyf()).ToLowerInvariant());
			Assert.Equal("5d313eb2671276ee13000b30", Convert.ToHexString(iv.vjogk.bavyf()).ToLowerInvariant());
		}
	}
}
