/*
 * Checks that ChaCha20Cipher and Poly1305, combined by hand in the RFC 8439 AEAD construction,
 * give the same ciphertext and tag as the .NET ChaCha20Poly1305 class.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using galnovex;
using Xunit;

namespace Security.Tests
{
	public class ChaCha20Poly1305Tests
	{
		[Fact]
		public void OwnChaCha20AndPoly1305MatchTheAeadOfRfc8439()
		{
			byte[] key = new byte[32];
			for (int i = 0; i < key.Length; i++)
				key[i] = (byte)(0x80 + i);
			byte[] nonce = Convert.FromHexString("070000004041424344454647");
			byte[] aad = Convert.FromHexString("50515253c0c1c2c3c4c5c6c7");
			byte[] plaintext = Encoding.ASCII.GetBytes("Ladies and Gentlemen of the class of '99: If I could offer you only one tip for the future, sunscreen would be it.");

			byte[] expected = new byte[plaintext.Length];
			byte[] expectedTag = new byte[16];
			using (var aead = new System.Security.Cryptography.ChaCha20Poly1305(key))
				aead.Encrypt(nonce, plaintext, expected, expectedTag, aad);

			byte[] ciphertext;
			// Block counter 1 encrypts the payload; block 0 is kept for the one-time Poly1305 key.
			using (var cipher = new ChaCha20Cipher(key, nonce, 1))
				ciphertext = cipher.TransformFinalBlock(plaintext, 0, plaintext.Length);
			Assert.Equal(expected, ciphertext);

			byte[] oneTimeKey;
			using (var cipher = new ChaCha20Cipher(key, nonce, 0))
				oneTimeKey = cipher.TransformFinalBlock(new byte[32], 0, 32);
			// The 12-byte aad is padded to 16 and the 114-byte ciphertext to 128, followed by two
			// 8-byte lengths at 144 and 152, for 160 bytes in all; BitConverter writes them
			// little-endian on little-endian machines, as the tag needs.
			byte[] macData = new byte[16 + 128 + 16];
			aad.CopyTo(macData, 0);
			ciphertext.CopyTo(macData, 16);
			BitConverter.GetBytes((long)aad.Length).CopyTo(macData, 144);
			BitConverter.GetBytes((long)ciphertext.Length).CopyTo(macData, 152);
			using (var poly = new Poly1305(oneTimeKey))
				Assert.Equal(expectedTag, poly.ComputeHash(macData));
		}
	}
}
