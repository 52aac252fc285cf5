/*
 * Wraps a key identifier byte string for encoding and decoding. Only a child at position 65536 is
 * read, through a prawo wrapper around a fresh xerje; all others are ignored. Encoding writes the
 * same wrapper, and vcmhk returns null if nothing was read.
 */
using Rebex;
using Rebex.Security.Cryptography;

namespace galnovex {
	internal class elhvv : owhmv {
		private xerje identifier;

		public elhvv(byte[] keyIdentifier) {
			this.identifier = new xerje(keyIdentifier);
		}


		public byte[] vcmhk {
			get {
				if (identifier == null) {
					return null;
				}
				else {
					return identifier.ptqmn;
				}
			}
		}

		internal elhvv() {
		}

		void owhmv.mukxj(impwc value, bool isConstructed, int lengthType) {
			kpdfr.jrjjg(impwc.nrdnv, value, isConstructed);
		}

		owhmv owhmv.tbfyx(impwc value, bool isConstructed, int lengthType) {
			if (lengthType == 65536) {
				this.identifier = new xerje();
				return new prawo(this.identifier, 0, impwc.elifm);
			}
			return null;
		}

		void owhmv.izzcn(byte[] value, int off, int length) {
		}

		void owhmv.bcyuv() {
		}

		void owhmv.bbgut(gqxtn encoder) {
			encoder.mbjqr(new owhmv[] { new prawo(identifier, 0, impwc.elifm) });
		}
	}
}
