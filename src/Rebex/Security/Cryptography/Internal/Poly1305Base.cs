/*
 * Gives a Poly1305 authenticator a shared shell that serves both as a KeyedHashAlgorithm and as an
 * IHashTransform. Its public entry points only forward. Process checks the buffer arguments and
 * passes the data on with isFinalizing false. The finishing and length calls go to abstract
 * members that a derived class supplies. Both factory methods return a Poly1305Managed.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Internal
{
	internal abstract class Poly1305Base : KeyedHashAlgorithm, IHashTransform
	{
		/// <summary>
		/// Lenght of poly1305 key in bytes
		/// </summary>
		public const int KeyLength = 32;

		public const int BlockLength = 16;

		/// <summary>
		/// Lenght of a poly1305 authentication tag in bytes
		/// </summary>
		public const int TagLength = 16;

		public const int BlockOffsetMask = 15;

		public const int ChunkLength = 16;

		public const int BlocksPerStep = 2;

		public const ulong AndMask = 0xFFFFFFFFFFFFFFFBUL;
		public const ulong Mask64 = 0xFFFFFFFFFFFFFFFFUL;
		public const ulong KeyOneAndMask = 3UL;
		public const ulong Mask60 = 0x0FFFFFFC0FFFFFFFUL;
		public const ulong Mask60Cleared = 0x0FFFFFFC0FFFFFFCUL;

		public const string KeyLengthError = "Key must have 32 bytes";

		/// <summary>
		/// Set by Dispose and read only by assertNotDisposed.
		/// </summary>
		bool disposed;

		#region assembly abstract methods
		public abstract bool IsAccelerated { get; }

		public abstract byte[] GetHash();

		public abstract void Reset();

		protected abstract void functionFinishHash(Span<byte> output);

		protected abstract void functionSetLengths(ulong dataProcessed, ulong padOffset);

		protected abstract void funcDoProcessMultiple(byte[] input, int inputOffset, int totalLength, bool isFinalizing);

		protected abstract void innerFinishHash(Span<byte> output);
		#endregion

		protected Poly1305Base()
		{
			disposed = false;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void Process(byte[] buffer, int offset, int count)
		{
			// Streamed input always takes the checked path with isFinalizing false; true is passed
			// only by callers of functionDoProcessMultiple itself.
			functionDoProcessMultiple(buffer, offset, count, false);
		}

		public void setLengths(ulong dataProcessed, ulong padOffset)
		{
			functionSetLengths(dataProcessed, padOffset);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void functionDoProcessMultiple(byte[] input, int inputOffset, int totalLength, bool isFinalizing)
		{
			// Arguments are checked here, before the abstract step, so derived classes receive
			// only ranges that BufferChecks accepted.
			BufferChecks.CheckArguments(input, inputOffset, totalLength);

			funcDoProcessMultiple(input, inputOffset, totalLength, isFinalizing);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public virtual void finishHash(Span<byte> output)
		{
			innerFinishHash(output);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public void inerFinishHash(Span<byte> output)
		{
			// finishHash and inerFinishHash reach different abstract members, innerFinishHash and
			// functionFinishHash, so each derived class decides what each one does.
			functionFinishHash(output);
		}

		// methods from the class KeyedHashAlgorithm

		/// <summary>
		/// Returns the InputBlockSize
		/// </summary>
		public override int InputBlockSize
		{
			get { return BlockLength; }
		}

		/// <summary>
		/// Creates a new instance using the specified key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static Poly1305Base createPoly(Span<byte> key)
		{
			return new Poly1305Managed(key);
		}

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <returns></returns>
		public static Poly1305Base createPoly()
		{
			return new Poly1305Managed();
		}

		protected override void Dispose(bool disposing)
		{
			disposed = true;

			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[Conditional("DEBUG")]
		protected void assertNotDisposed()
		{
			// Calls to this check are left out of builds that do not define DEBUG, so in those
			// builds it never throws.
			if (disposed)
				throw new ObjectDisposedException(nameof(Poly1305Base));
		}
	}
}
