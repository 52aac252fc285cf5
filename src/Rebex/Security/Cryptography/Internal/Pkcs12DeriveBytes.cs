/*
 * Derives key bytes of any requested length from a password and a salt by repeated hashing. Each
 * output block is the previous block followed by the UTF-8 password and the salt, hashed
 * iterations times; the first block starts from an empty previous block. GetBytes hands blocks out
 * in order and keeps the unread tail of the last one in buffer, so successive calls continue one
 * stream. Reset, or setting Salt or IterationCount, wipes that state and starts the stream over.
 */
using System;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Internal
{
	internal class Pkcs12DeriveBytes : System.Security.Cryptography.DeriveBytes
	{
		private IHashTransform hashTransform;
		private int hashLength;
		private byte[] passwordBytes;
		private int iterations;
		private byte[] salt;
		private byte[] key;
		private int bufferStart;
		private int bufferEnd;
		private byte[] buffer;

		internal Pkcs12DeriveBytes(HashingAlgorithmId hashId, PasswordString password, byte[] salt, int iterationCount)
		{
			// check params
			if (password.IsNull)
				throw new ArgumentNullException("password");

			// inicialize properties 
			this.hashTransform = (new HashingAlgorithm(hashId)).CreateTransform();
			// Byte length of one output block. It must be set before Salt and IterationCount are
			// assigned, because their setters call ResetState, which sizes buffer from it.
			this.hashLength = hashTransform.HashSize / 8;

			this.passwordBytes = password.GetBytes(EncodingTools.UTF8);

			this.Salt = salt;
			this.IterationCount = iterationCount;

			// initialize DeriveBytes
			ResetState();
		}

		// internal algorithm for producing IKM
		private byte[] doKey()
		{
			// concatenate key with salt and password
			byte[] dataToHash = new byte[key.Length + passwordBytes.Length + salt.Length];
			key.CopyTo(dataToHash, 0);
			passwordBytes.CopyTo(dataToHash, key.Length);
			salt.CopyTo(dataToHash, key.Length + passwordBytes.Length);
			// key now holds the chained input. After the loop it holds the new block, which is
			// returned and also kept as the start of the next block's input.
			key = dataToHash;

			for (int i = 0; i < iterations; i++)
			{
				hashTransform.Process(key, 0, key.Length);
				key = hashTransform.GetHash();
				hashTransform.Reset();
			}

			return key;
		}

		private void ResetState()
		{
			if (buffer != null)
			{
				Array.Clear(buffer, 0, buffer.Length);
			}

			buffer = new byte[hashLength];

			if (key != null)
			{
				Array.Clear(key, 0, key.Length);
			}

			key = new byte[0];
			bufferStart = 0;
			bufferEnd = 0;
		}

		public override void Reset()
		{
			ResetState();
		}

		public override byte[] GetBytes(int cb)
		{
			// check parameters
			if (cb <= 0)
			{
				throw new ArgumentOutOfRangeException("cb");
			}

			// initialize array for export
			byte[] exported = new byte[cb];
			int unused = bufferEnd - bufferStart;
			int position = 0; // position in array "exported";

			// if there are unused bytes from the last algorith iteration
			if (unused > 0)
			{
				// if the number of needed bytes is smaller than the number of unused bytes
				if (cb < unused)
				{
					// Fewer bytes are wanted than are buffered, so they are served from buffer and
					// the rest stays for the next call. An exact match takes the other branch and
					// empties buffer.
					Array.Copy(buffer, bufferStart, exported, 0, cb);
					bufferStart = bufferStart + cb;
					return exported;
				}
				else
				{
					Array.Copy(buffer, bufferStart, exported, 0, unused);
					position = position + unused;
					bufferStart = 0;
					bufferEnd = 0;
				}
			}

			// creating string of bytes
			while (position < cb)
			{
				// algorithm for producing IKM
				byte[] iknext = doKey();
				// Whenever this loop runs, bufferStart and bufferEnd are both zero, so the tail
				// copy below fills buffer from its start. With a 20-byte hash, GetBytes(30) copies
				// one full block, then 10 bytes of a second block, and keeps the other 10 in
				// buffer; a following GetBytes(4) is served from buffer and moves bufferStart to
				// 4.
				unused = cb - position;

				if (unused > hashLength)
				{
					Array.Copy(iknext, 0, exported, position, hashLength);
					position = position + hashLength;
				}
				else
				{
					Array.Copy(iknext, 0, exported, position, unused);
					position = position + unused;

					Array.Copy(iknext, unused, buffer, bufferStart, hashLength - unused);
					bufferEnd = bufferEnd + hashLength - unused;

					return exported;
				}
			}

			return exported;
		}

		public int IterationCount
		{
			get { return iterations; }
			set
			{
				if (value <= 0)
					throw new ArgumentOutOfRangeException("value");
				iterations = value;
				ResetState();
			}
		}

		public byte[] Salt
		{
			get { return (byte[])salt.Clone(); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				if (value.Length < 8)
					throw new ArgumentException("Not enough data.", "value");

				// The salt is cloned in and out, so later changes to the caller's array do not
				// alter the derivation.
				salt = (byte[])value.Clone();
				ResetState();
			}
		}
	}
}
