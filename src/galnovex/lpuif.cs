/*
 * Holds a certificate validity period as a start time and an end time. They are built from
 * DateTime values or filled by the decoder. The decoder gets the start for the first child and the
 * end for the second. bcyuv then requires both, and encoding writes them in the same order.
 */
using System;

namespace galnovex {
	internal class lpuif : owhmv {

		private zdiwc effectiveDate;
		private zdiwc expirationDate;

		internal lpuif() {
		}

		internal lpuif(DateTime effective, DateTime expiration) {
			this.effectiveDate = new zdiwc(effective);
			this.expirationDate = new zdiwc(expiration);
		}

		public DateTime jrfdu {
			get {
				return effectiveDate.ryrlm();
			}
		}

		public DateTime pjlut {
			get {
				return expirationDate.ryrlm();
			}
		}

		void owhmv.mukxj(impwc value, bool isConstructed, int lengthType) {
			kpdfr.jrjjg(impwc.nrdnv, value, isConstructed);
		}

		/// <summary>
		/// Any child after the second returns null and is not stored.
		/// </summary>
		owhmv owhmv.tbfyx(impwc value, bool isConstructed, int lengthType) {
			switch (lengthType) {
				case 0:
					{
						effectiveDate = new zdiwc();
						return effectiveDate;
					}
				case 1:
					{
						expirationDate = new zdiwc();
						return expirationDate;
					}
			}
			return null;
		}

		void owhmv.izzcn(byte[] value, int off, int length) {
		}

		/// <summary>
		/// Runs once decoding ends, so a sequence with fewer than two children fails here.
		/// </summary>
		void owhmv.bcyuv() {
			if (effectiveDate == null) {
				throw new System.Security.Cryptography.CryptographicException("Effective date not found in certificate.");
			}
			if (expirationDate == null) {
				throw new System.Security.Cryptography.CryptographicException("Expiration date not found in certificate.");
			}
		}

		void owhmv.bbgut(gqxtn encoder) {
			encoder.mbjqr(new owhmv[] { effectiveDate, expirationDate });
		}
	}
}
