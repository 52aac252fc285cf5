using Rebex.Security.Internal;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// The 128-bit message digest engine seen through the state names that the MD5 block step
	/// uses: Hash0 to Hash3 are the four state words, LoadUInt32 reads a little-endian word.
	/// </summary>
	internal abstract class Md5Base : MessageDigestBase
	{
		protected uint Hash0
		{
			get { return stateA; }
			set { stateA = value; }
		}

		protected uint Hash1
		{
			get { return stateB; }
			set { stateB = value; }
		}

		protected uint Hash2
		{
			get { return stateC; }
			set { stateC = value; }
		}

		protected uint Hash3
		{
			get { return stateD; }
			set { stateD = value; }
		}

		protected static uint LoadUInt32(byte[] buffer, int offset)
		{
			return ReadUInt32LE(buffer, offset);
		}
	}
}
