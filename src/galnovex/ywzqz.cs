/*
 * Holds certificate-authority constraints: a flag saying whether the subject may act as an
 * authority, and an optional path length limit. The decoder fills the flag from the first child
 * and the limit from the second. Fields that are absent read as false and null.
 */
using Rebex;
using Rebex.Security.Cryptography;

namespace galnovex {
	internal class ywzqz : owhmv {

		private akygd certificateAuthorityFlag;
		private wfcpp pathLengthConstraint;

		public bool uloif {
			get {
				if (certificateAuthorityFlag == null) {
					return false;
				}
				else {
					return certificateAuthorityFlag.udoaw();
				}
			}
		}

		public int? mtctx {
			get {
				if (pathLengthConstraint == null) {
					return null;
				}
				return pathLengthConstraint.bsvth();
			}
		}

		public ywzqz() {
		}

		/// <summary>
		/// A negative length throws. A null length leaves the limit unset, so it is neither stored
		/// nor encoded.
		/// </summary>
		public ywzqz(bool certificateAuthority, int? pathLength = null) {
			if (pathLength != null) {
				if (pathLength.Value < 0) {
					throw dbrab.jsxtt("pathLength", pathLength, "Argument is out of range of valid values.");
				}
				this.pathLengthConstraint = new wfcpp(pathLength.Value);
			}
			this.certificateAuthorityFlag = new akygd(certificateAuthority);
		}

		void owhmv.mukxj(impwc value, bool isConstructed, int lengthType) {
			kpdfr.jrjjg(impwc.nrdnv, value, isConstructed);
		}

		/// <summary>
		/// Any child after the second returns null and is not stored.
		/// </summary>
		owhmv owhmv.tbfyx(impwc value, bool isConstructed, int lengthType) {
			switch (lengthType) {
				case 0: {
						this.certificateAuthorityFlag = new akygd();
						return this.certificateAuthorityFlag;
					}
				case 1: {
						this.pathLengthConstraint = new wfcpp();
						return this.pathLengthConstraint;
					}
			}
			return null;
		}

		void owhmv.bcyuv() {
		}

		void owhmv.izzcn(byte[] value, int off, int length) {
		}

		/// <summary>
		/// The flag is always written. The limit follows only when it was given or decoded, so a
		/// constraint built with true and 2 encodes both, while true alone encodes one element.
		/// </summary>
		void owhmv.bbgut(gqxtn encoder) {
			if (pathLengthConstraint == null) {
				encoder.mbjqr(new owhmv[] { this.certificateAuthorityFlag });
			} else {
				encoder.mbjqr(new owhmv[] { this.certificateAuthorityFlag, this.pathLengthConstraint });
			}
		}
	}
}
