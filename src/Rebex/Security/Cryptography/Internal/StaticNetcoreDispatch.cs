/*
 * Pairs an authenticated cipher transform with authentication tag handling for each direction. The
 * decryptor receives the expected 16-byte tag through SetTag before decryption finishes. When
 * decryption finishes, it computes its own tag and compares the two in fixed time, throwing on a
 * mismatch. The encryptor writes its computed 16-byte tag into a caller buffer.
 */
#nullable enable
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Internal
{
	internal class AuthenticatedDecryptor : AuthenticatedCipherTransform, IAuthenticatedDecryptor, ICipherTransform, IDisposable
	{
		private SpanSlice<byte> _expectedTag;

		public AuthenticatedDecryptor(byte[] key) : base(key, AuthenticatedCipherTransform.CipherDirection.Decrypt) { }

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void SetTag(byte[] buffer, int offset, int count)
		{
			ArgumentChecks.CheckBufferRange(buffer, "buffer", offset, "offset", count, "count");

			// Only full 16-byte tags are accepted; any other count throws ArgumentException even
			// when the buffer range is valid.
			if (count != 16)
				throw new ArgumentException(InvalidTagSizeMessage);

			_expectedTag = SpanHelper.Copy<byte>(buffer, offset, count);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected override void FinishDecryption()
		{
			base.FinishDecryption();

			var s = ComputedTag;
			var a = _expectedTag;

			// The computed tag is complete only after FinishTag, so the comparison must follow it;
			// FixedTimeEquals takes the same time however many bytes match.
			FinishTag(s);

			if (!CryptoHelper.FixedTimeEquals(s, a))
				throw new CryptographicException(TagMismatchMessage);
		}
	}

	internal class AuthenticatedEncryptor : AuthenticatedCipherTransform, IAuthenticatedEncryptor, ICipherTransform, IDisposable
	{
		public AuthenticatedEncryptor(byte[] key) : base(key, AuthenticatedCipherTransform.CipherDirection.Encrypt) { }

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public int GetTag(byte[] buffer, int offset)
		{
			// The caller must leave 16 writable bytes from offset; the returned count is always
			// 16.
			FinishTag(SpanHelper.Wrap<byte>(buffer, offset, 16));
			return 16;
		}
	}
}
