/*
 * Implements the ChaCha20-Poly1305 authenticated encryption construction as a reusable transform.
 * The constructor validates a 32-byte key, refuses FIPS-only mode and rents pooled buffers for the
 * Poly1305 one-time key and the tag. A nonce and optional AAD, given through SetupNonce and
 * SetupAad or as arguments to Encrypt and DecryptAndVerify, mark the state as pending. The next
 * operation then calls ReinitializeIfNeeded, which rekeys ChaCha20 (wrgvs) and Poly1305 (onszn)
 * and absorbs the AAD before any data. The direction fixed at construction decides whether TransformFinalBlock
 * authenticates its input or its output, and Dispose wipes the key and pooled buffers.
 */
using System;
using System.Buffers;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;

namespace galnovex
{
	/// <summary>
	/// Represents AEAD construction which uses <see cref="wrgvs" /> and <see cref="onszn" />.
	/// </summary>
	internal abstract class AeadChaCha20Poly1305TransformBase : IDisposable
	{
		public const int TagLength = 16;

		public const int KeyLength = 32;

		public const int NonceLength = 12;

		public const string TagCheckFailedMessage = "Authentication tag check failed.";

		public const string TagLengthMessage = "Authentication tag must be exactly 16 bytes long.";

		private const string EncryptionFinalizedMessage = "Encryption has already been finalized";

		/// <summary>
		/// Pooled array that backs m_tag; only its first TagLength bytes are used.
		/// </summary>
		protected byte[] m_tagFinal;

		/// <summary>
		/// Scratch view that receives the computed tag in DecryptAndVerify before it is compared
		/// with the supplied tag.
		/// </summary>
		protected readonly twqcv<byte> m_tag;

		private readonly AeadAlgorithmType m_algorithmType;

		private byte[] m_key;

		private onszn m_authenticator;

		private wrgvs m_cipher;

		private byte[] m_aad;

		/// <summary>
		/// Bytes passed through TransformFinalBlockInternal since the last reset; fed to
		/// ProcessLengths as the ciphertext length.
		/// </summary>
		private long m_totalBytesEncrypted;

		private byte[] m_nonce;

		/// <summary>
		/// True means a new nonce or AAD is pending and the cipher and authenticator must be
		/// rekeyed before more data; ReinitializeIfNeeded clears it. The constructor sets it, so
		/// the first operation always builds both objects.
		/// </summary>
		private bool m_initialized;

		/// <summary>
		/// Exactly KeyLength bytes of m_stateBuffer, receiving the first 32 bytes of keystream
		/// block 0, which become the Poly1305 key.
		/// </summary>
		private twqcv<byte> m_chaChaPolyKeystreamSpan;

		private byte[] m_stateBuffer;

		private bool m_isDisposed;

		protected AeadChaCha20Poly1305TransformBase(byte[] key, AeadAlgorithmType algorithmType)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			if (key.Length != KeyLength)
			{
				throw new ArgumentException("Key must have 32 bytes.");
			}
			if (Rebex.Security.Cryptography.CryptoHelper.UseFipsAlgorithmsOnly)
			{
				throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
			}
			this.m_algorithmType = algorithmType;
			// The key array is stored by reference, so Dispose zeroes the caller's array.
			this.m_key = key;
			this.m_initialized = true;
			// Rent can return a longer array, so the spans below restrict use to exactly KeyLength
			// and TagLength bytes.
			this.m_stateBuffer = ArrayPool<byte>.Shared.Rent(KeyLength);
			this.m_chaChaPolyKeystreamSpan = new twqcv<byte>(this.m_stateBuffer, 0, KeyLength);
			this.m_tagFinal = ArrayPool<byte>.Shared.Rent(TagLength);
			this.m_tag = new twqcv<byte>(this.m_tagFinal, 0, TagLength);
			this.m_isDisposed = false;
		}

		public bool CanReuseTransform
		{
			get
			{
				return true;
			}
		}

		public bool CanTransformMultipleBlocks
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// 64 bytes is the ChaCha20 block size.
		/// </summary>
		public int InputBlockSize
		{
			get
			{
				return 64;
			}
		}

		public int OutputBlockSize
		{
			get
			{
				return 64;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Gets the authentication tag.
		/// </summary>
		/// <returns>
		/// A new array with the authentication tag.
		/// </returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public byte[] GetTag()
		{
			// The Poly1305 value is a complete tag only after TransformFinalBlock has fed the
			// lengths.
			return this.m_authenticator.GetHash();
		}

		/// <summary>
		/// Writes the authentication tag to the buffer.
		/// </summary>
		/// <param name="tag">
		/// The tag buffer.
		/// </param>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void GetTag(twqcv<byte> tag)
		{
			this.m_authenticator.qqtuh(tag);
		}

		/// <summary>
		/// Resets the cipher mode to process the next sequence of data.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void ResetInit()
		{
			// Already pending means nothing to reset. Otherwise the byte count restarts: after a
			// 100-byte message, the count returns to 0 and the next operation rekeys.
			if (this.m_initialized)
			{
				return;
			}
			this.m_totalBytesEncrypted = 0L;
			this.m_initialized = true;
		}

		/// <summary>
		/// Initializes the transform with the given <paramref name="aad" />.
		/// </summary>
		/// <param name="aad">The optional additional authenticated data.</param>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void SetupAad(byte[] aad)
		{
			this.m_aad = aad;
			// The AAD is absorbed only at the next rekey, so it must be set before data is
			// transformed.
			this.ResetInit();
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void SetupNonce(byte[] nonce)
		{
			if (nonce == null)
			{
				throw new ArgumentNullException("nonce");
			}
			if (nonce.Length != NonceLength)
			{
				throw new ArgumentException("Nonce must have 12 bytes.", "nonce");
			}
			this.m_nonce = nonce;
			this.ResetInit();
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] array = new byte[inputCount];
			this.TransformFinalBlock(inputBuffer, inputOffset, inputCount, array, 0);
			return array;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public int TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			int result = this.TransformFinalBlockInternal(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
			// For 13 AAD bytes and 100 transformed bytes, ProcessLengths receives (13, 100),
			// closing the message as the construction requires.
			ulong aadBytes = (ulong)((this.m_aad == null) ? 0L : ((long)this.m_aad.Length));
			this.ProcessLengths(aadBytes, (ulong)this.m_totalBytesEncrypted);
			this.OnTransformFinished();
			return result;
		}

		public int Encrypt(twqcv<byte> plainText, twqcv<byte> cipherText, twqcv<byte> nonce, twqcv<byte> tag, twqcv<byte> associatedData)
		{
			// Copies of the views become the nonce and AAD and the state is forced to rekey, so
			// each call is a separate one-shot message.
			this.m_nonce = nonce.ladlc();
			this.m_aad = associatedData.ladlc();
			this.ResetInit();
			this.ReinitializeIfNeeded();
			byte[] array = plainText.yqnzg;
			int length = plainText.vczol;
			int offset = plainText.yuhze;
			byte[] outputArray = cipherText.yqnzg;
			int outputOffset = cipherText.yuhze;
			int num = this.m_cipher.cssmt(array, offset, length, outputArray, outputOffset);
			// The tag covers the ciphertext, so the output is authenticated after encryption.
			this.ProcessBytes(outputArray, outputOffset, length);
			this.ProcessLengths((ulong)associatedData.Count, (ulong)num);
			this.m_authenticator.qqtuh(tag);
			return num;
		}

		public int DecryptAndVerify(twqcv<byte> cipherText, twqcv<byte> plainText, twqcv<byte> nonce, twqcv<byte> tag, twqcv<byte> associatedData)
		{
			this.m_nonce = nonce.ladlc();
			this.m_aad = associatedData.ladlc();
			this.ResetInit();
			this.ReinitializeIfNeeded();
			byte[] underlyingArray = cipherText.yqnzg;
			int offset = cipherText.yuhze;
			int length = cipherText.vczol;
			// The ciphertext is authenticated before decryption, which keeps the tag correct even
			// when plaintext overwrites ciphertext in place.
			this.ProcessBytes(underlyingArray, offset, length);
			int num = this.m_cipher.cssmt(underlyingArray, offset, length, plainText.yqnzg, plainText.yuhze);
			this.ProcessLengths((ulong)associatedData.Count, (ulong)num);
			this.m_authenticator.qqtuh(this.m_tag);
			// A constant-time comparison keeps timing independent of how many tag bytes match.
			if (tag.vczol != TagLength || !CryptographicOperations.FixedTimeEquals(this.m_tag.xkhth.AsSpan(), tag.xkhth.AsSpan()))
			{
				throw new CryptographicException(TagCheckFailedMessage);
			}
			return num;
		}

		/// <summary>
		/// Called after the final block has been transformed.
		/// </summary>
		protected virtual void OnTransformFinished()
		{
		}

		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing">If set to <c>true</c> [disposing].</param>
		protected virtual void Dispose(bool disposing)
		{
			if (this.m_isDisposed)
			{
				return;
			}
			if (disposing)
			{
				// Setting the flag first makes any later Dispose call return at the check above.
				this.m_isDisposed = true;
				byte[] value = this.m_key;
				// CompareExchange lets only the caller that swaps the field to null clear the
				// array, so concurrent Dispose calls do not wipe or return a buffer twice.
				if (value != null && (value = Interlocked.CompareExchange<byte[]>(ref this.m_key, null, value)) != null)
				{
					Array.Clear(value, 0, value.Length);
				}
				byte[] value2 = this.m_stateBuffer;
				if (value2 != null && (value2 = Interlocked.CompareExchange<byte[]>(ref this.m_stateBuffer, null, value2)) != null)
				{
					Array.Clear(value2, 0, value2.Length);
					ArrayPool<byte>.Shared.Return(value2, false);
				}
				if (this.m_cipher != null)
				{
					this.m_cipher.Dispose();
				}
				if (this.m_authenticator != null)
				{
					((IDisposable)this.m_authenticator).Dispose();
				}
				byte[] value3 = this.m_tagFinal;
				if (value3 != null && (value3 = Interlocked.CompareExchange<byte[]>(ref this.m_tagFinal, null, value3)) != null)
				{
					Array.Clear(value3, 0, value3.Length);
					ArrayPool<byte>.Shared.Return(value3, false);
				}
			}
		}

		/// <summary>
		/// Reinitializes cipher and aed.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected void ReinitializeIfNeeded()
		{
			if (!this.m_initialized)
			{
				return;
			}
			if (this.m_cipher == null)
			{
				// The IETF format takes the 12-byte nonce checked by SetupNonce, starting at block
				// counter 0. Later messages reuse the object through xknhx.
				this.m_cipher = wrgvs.qgfbp(this.m_key, this.m_nonce, 0, ctrar.zthhi);
			}
			else
			{
				this.m_cipher.xknhx(this.m_nonce, 0);
			}
			twqcv<byte> chaChaPolyKeystreamSpan = this.m_chaChaPolyKeystreamSpan;
			// The first 32 keystream bytes of block 0 for this nonce become the one-time Poly1305
			// key, so each nonce yields a different authenticator key. Each cssmt call starts a
			// fresh block, so the data that follows is transformed from block 1 on.
			Array.Clear(this.m_stateBuffer, 0, KeyLength);
			this.m_cipher.cssmt(this.m_stateBuffer, 0, KeyLength, this.m_stateBuffer, 0);
			if (this.m_authenticator == null)
			{
				this.m_authenticator = onszn.ktgut();
			}
			this.m_authenticator.ivfkt(chaChaPolyKeystreamSpan);
			// The AAD goes into Poly1305 before any ciphertext, matching the order the lengths are
			// reported in.
			if (this.m_aad != null)
			{
				this.ProcessBytes(this.m_aad, 0, this.m_aad.Length);
			}
			// Clearing the flag here means later calls with the same nonce continue the same
			// message instead of rekeying.
			this.m_initialized = false;
		}

		/// <summary>
		/// Ensures the transform has not been disposed.
		/// </summary>
		/// <exception cref="T:System.ObjectDisposedException"><see cref="M:Dispose(System.Boolean)" /> has been called.</exception>
		[Conditional("DEBUG")]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected void CheckDisposed()
		{
			// Because of the Conditional attribute, calls to this check exist only in DEBUG
			// builds.
			if (this.m_isDisposed)
			{
				throw new ObjectDisposedException("AeadChaCha20Poly1305TransformBase");
			}
		}

		/// <param name="inputBuffer">
		/// The inputBuffer.
		/// </param>
		/// <param name="inputOffset">
		/// The inputOffset.
		/// </param>
		/// <param name="inputCount">
		/// The inputCount.
		/// </param>
		/// <param name="outputBuffer">
		/// The outputBuffer.
		/// </param>
		/// <param name="outputOffset">
		/// The outputOffset.
		/// </param>
		/// <returns>
		/// The <see cref="!:int" />.
		/// </returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private int TransformFinalBlockInternal(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			this.ReinitializeIfNeeded();
			int result;
			// Decryption authenticates its input and encryption its output, so the tag always
			// covers the ciphertext.
			switch (this.m_algorithmType)
			{
			case AeadChaCha20Poly1305TransformBase.AeadAlgorithmType.AeadDecryption:
				this.ProcessBytes(inputBuffer, inputOffset, inputCount);
				result = this.m_cipher.cssmt(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
				break;
			case AeadChaCha20Poly1305TransformBase.AeadAlgorithmType.AeadEncryption:
				result = this.m_cipher.cssmt(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
				this.ProcessBytes(outputBuffer, outputOffset, inputCount);
				break;
			default:
				throw new NotSupportedException();
			}
			// The checked addition throws OverflowException instead of wrapping the length
			// reported to Poly1305.
			this.m_totalBytesEncrypted = checked(this.m_totalBytesEncrypted + inputCount);
			return result;
		}

		/// <summary>
		/// Feeds the bytes into Poly1305 followed by zeros up to a multiple of 16 bytes, as the
		/// construction pads the AAD and the ciphertext.
		/// </summary>
		private void ProcessBytes(byte[] data, int offset, int count)
		{
			this.m_authenticator.Process(data, offset, count);
			int padding = (16 - (count & 15)) & 15;
			if (padding > 0)
			{
				this.m_authenticator.Process(new byte[padding], 0, padding);
			}
		}

		/// <summary>
		/// Feeds the final block: the AAD length and the ciphertext length in bytes, each as a
		/// 64-bit little-endian number.
		/// </summary>
		private void ProcessLengths(ulong aadBytes, ulong dataBytes)
		{
			byte[] lengths = new byte[16];
			System.Buffers.Binary.BinaryPrimitives.WriteUInt64LittleEndian(lengths.AsSpan(0, 8), aadBytes);
			System.Buffers.Binary.BinaryPrimitives.WriteUInt64LittleEndian(lengths.AsSpan(8, 8), dataBytes);
			this.m_authenticator.Process(lengths, 0, 16);
		}

		/// <summary>
		/// Specifies the direction of the algorithm.
		/// </summary>
		protected enum AeadAlgorithmType
		{
			AeadDecryption = 0,
			AeadEncryption = 1
		}
	}
}
