/*
 * The status of one certificate in an OCSP response (RFC 6960, 4.2.1): a CHOICE of good [0],
 * revoked [1] and unknown [2], all implicitly tagged. good and unknown are NULL; revoked holds the
 * revocation time and an optional reason in explicit [0]. The decoder hands a blank status the
 * choice's tag in mukxj, and bbgut writes the same tag back.
 */
using System.IO;
using System.Security.Cryptography;

namespace galnovex
{
	internal class yqinz : owhmv
	{
		/// <summary>
		/// The choice: 0 good, 1 revoked, 2 unknown.
		/// </summary>
		private int choice;

		private zdiwc revocationTime;

		private xurvh revocationReason;

		internal yqinz()
		{
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			// The tag arrives as 65536 + n for [n]; revoked must be constructed, the others not.
			choice = index - 0x10000;
			if (choice < 0 || choice > 2 || (choice == 1) != constructed)
				throw new CryptographicException("Unexpected ASN.1 element type.");
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			// Only revoked has children: revocationTime first, then the reason in explicit [0].
			if (index == 0x10000)
			{
				revocationReason = new xurvh();
				return new vcwtl(revocationReason, 0);
			}
			if (index == 0)
			{
				revocationTime = new zdiwc();
				return revocationTime;
			}
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			if (count != 0)
				throw new CryptographicException("Invalid certificate status.");
		}

		void owhmv.bcyuv()
		{
			if (choice == 1 && revocationTime == null)
				throw new CryptographicException("RevocationTime not found in OcspResponse.");
		}

		void owhmv.bbgut(gqxtn coder)
		{
			if (choice != 1)
			{
				coder.zjzxi(choice, new NullValue());
				return;
			}

			// RevokedInfo is written as a SEQUENCE and its tag then replaced by the implicit [1].
			using (MemoryStream stream = new MemoryStream())
			{
				gqxtn inner = new gqxtn(stream);
				inner.mbjqr(new owhmv[] { revocationTime, revocationReason == null ? null : new vcwtl(revocationReason, 0) });
				inner.exwly();
				byte[] encoded = stream.ToArray();
				encoded[0] = 0xA1;
				coder.WriteEncoded(encoded);
			}
		}
	}
}
