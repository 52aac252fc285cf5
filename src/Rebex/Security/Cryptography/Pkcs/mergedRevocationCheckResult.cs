/*
 * Gives two collections their decoding callback, where every child element becomes a new entry
 * added before its contents are decoded. Also holds a revocation check result, which reports a
 * date and a reason only when a revoked entry is attached.
 */
using System;
using galnovex;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Collection of revoked certificates.
	/// </summary>
	public class RevokedCertificateCollection : CryptographicCollection<RevokedCertificate>, galnovex.owhmv
	{
		/// <summary>
		/// Creates a new instance of the <see cref="RevokedCertificateCollection"/> class.
		/// </summary>
		public RevokedCertificateCollection()
			: base(galnovex.impwc.nrdnv)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool isConstructed, int index)
		{
			// The entry is appended before it is decoded, so entries keep the order of the
			// encoding.
			var n = new RevokedCertificate();
			somri.Add(n);
			return n;
		}
	}

	/// <summary>
	/// The result of a revocation check.
	/// </summary>
	public class RevocationCheckResult
	{
		private RevokedCertificate revokedCertificate;

		private RevocationCheckStatus status;

		public RevocationCheckStatus Status
		{
			get
			{
				return status;
			}
			private set
			{
				status = value;
			}
		}

		public DateTime? RevocationDate
		{
			get
			{
				// A result built from a status alone has no entry, so the date and reason are null
				// even if that status is Revoked.
				if (revokedCertificate != null)
				{
					return revokedCertificate.RevocationDate;
				}

				return null;
			}
		}

		public RevocationReason? RevocationReason
		{
			get
			{
				if (revokedCertificate != null)
				{
					return revokedCertificate.GetRevocationReason();
				}

				return null;
			}
		}

		internal RevocationCheckResult(RevocationCheckStatus checkStatus)
		{
			Status = checkStatus;
		}

		internal RevocationCheckResult(RevokedCertificate certificate)
		{
			Status = RevocationCheckStatus.Revoked;
			revokedCertificate = certificate;
		}
	}

	/// <summary>
	/// Collection of certificate revocation lists.
	/// </summary>
	internal class CertificateRevocationListCollection : CryptographicCollection<CertificateRevocationList>, galnovex.owhmv
	{
		internal CertificateRevocationListCollection()
			: base(galnovex.impwc.dpgtd)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool isConstructed, int index)
		{
			var n = new CertificateRevocationList();
			somri.Add(n);
			return n;
		}

		/// <summary>
		/// The copy is a new collection holding the same elements in the same order, so adding to
		/// or removing from it leaves this collection as it was.
		/// </summary>
		internal CertificateRevocationListCollection CreateCopy()
		{
			var ret = new CertificateRevocationListCollection();
			foreach (var n in this)
			{
				ret.Add(n);
			}
			return ret;
		}

		void owhmv.bcyuv()
		{
			int i;

			// After the collection is decoded, gpggb is called on every list in index order.
			for (i = 0; i < Count; i++)
			{
				this[i].gpggb();
			}
		}
	}
}
