/*
 * Holds RC2 parameters as a wfcpp version number and an xerje initialization vector. It maps key
 * lengths of 40, 64 and 128 bits to the stored numbers 160, 120 and 58, and maps them back when
 * read. The header is checked against impwc.nrdnv, children 0 and 1 are read into the two fields,
 * and bbgut writes them in the same order between xpntr and nliuj.
 */
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

#pragma warning disable 1591 // missing XML comment for publicly visible type or member
#pragma warning disable 618 // type or member is obsolete
#pragma warning disable 612 // type or member is obsolete
#pragma warning disable 649 // variable is never assigned
#pragma warning disable 219 // variable is assigned but its value is never used
#pragma warning disable 169 // field is never used

namespace galnovex
{
	internal class yoohl : owhmv
	{

		public yoohl()
		{

			parameterVersion = new wfcpp();
			iv = new xerje();
		}

		public yoohl(int keyLength, byte[] initializationVector)
		{

			// Any other key length throws, so this constructor only stores one of the three
			// numbers; for example, 64 is stored as 120.
			switch (keyLength)
			{
				case 40:
					keyLength = 160;
					break;
				case 64:
					keyLength = 120;
					break;
				case 128:
					keyLength = 58;
					break;
				default:
					throw new CryptographicException("Invalid RC2 key length encountered.");
			}


			parameterVersion = new wfcpp(keyLength);
			iv = new xerje(initializationVector, true);
		}

		public int blsac
		{
			get
			{

				int number = parameterVersion.bsvth();
				// A number read from input outside the three mapped values throws rather than
				// yielding a key length.
				switch (number)
				{
					case 160: return 40;
					case 120: return 64;
					case 58: return 128;
					default:
						throw new CryptographicException("Invalid RC2 key length encountered.");
				}
			}
		}

		public byte[] fbgjg
		{
			get
			{


				return iv.ptqmn;
			}
		}


		void owhmv.mukxj(impwc tag, bool isConstructed, int length)
		{


			kpdfr.jrjjg(impwc.nrdnv, tag, isConstructed);
		}

		owhmv owhmv.tbfyx(impwc tag, bool isConstructed, int index)
		{

			switch (index)
			{
				case 0: { return parameterVersion; }
				case 1: { return iv; }
				default: { return null; }
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
		}

		void owhmv.bbgut(gqxtn writer)
		{

			writer.xpntr();
			writer.mbjqr(new owhmv[] {parameterVersion, iv});

			writer.nliuj();
		}

		private readonly wfcpp parameterVersion;
		private readonly xerje iv;
	}
}
