using System.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Base of the Poly1305 one-time authenticators: keying, feeding data and writing the
	/// 16-byte tag, on top of the HashAlgorithm contract.
	/// </summary>
	internal abstract class onszn : HashAlgorithm
	{
		/// <summary>
		/// Message for a key that is not 32 bytes long.
		/// </summary>
		protected const string lpgit = "Key must be 32 bytes long.";

		/// <summary>
		/// Clamping masks of the low and high 64-bit words of r.
		/// </summary>
		protected const ulong gxehn = 0x0FFFFFFC0FFFFFFFUL;

		protected const ulong zezng = 0x0FFFFFFC0FFFFFFCUL;

		/// <summary>
		/// Low and middle 64-bit limbs of the modulus 2^130 - 5; the top limb is 3.
		/// </summary>
		protected const ulong jxmre = 0xFFFFFFFFFFFFFFFBUL;

		protected const ulong aqzzb = 0xFFFFFFFFFFFFFFFFUL;

		protected onszn()
		{
			HashSizeValue = 128;
		}

		/// <summary>
		/// Creates the managed authenticator.
		/// </summary>
		public static onszn ktgut()
		{
			return new Poly1305();
		}

		public override int InputBlockSize
		{
			get { return 16; }
		}

		/// <summary>
		/// True once the tag has been computed for the current key.
		/// </summary>
		public abstract bool znpsd { get; }

		public abstract byte[] GetHash();

		public abstract void Reset();

		/// <summary>
		/// Sets the 32-byte one-time key (r then s) and starts a new tag.
		/// </summary>
		public void ivfkt(twqcv<byte> key)
		{
			sgcwp(key);
		}

		/// <summary>
		/// Feeds data into the tag.
		/// </summary>
		public void Process(byte[] data, int offset, int count)
		{
			xevry.qeesn(data, "data", offset, "offset", count, "count");
			mgpfo(data, offset, count, false);
		}

		/// <summary>
		/// Writes the 16-byte tag to the output.
		/// </summary>
		public void qqtuh(twqcv<byte> output)
		{
			if (output.vczol < 16)
			{
				throw new System.ArgumentException("Output must hold 16 bytes.", "output");
			}
			mluvo(output);
		}

		protected abstract void sgcwp(twqcv<byte> key);

		protected abstract void fjylw(ulong low, ulong high);

		protected abstract void mgpfo(byte[] data, int offset, int count, bool isFinal);

		protected abstract void mluvo(twqcv<byte> output);
	}
}
