/*
 * Hands each distinct byte array behind a buffer to qbjsu<byte>.lsrtl.ktqav. Nested parts are
 * walked recursively, and the arrays are gathered in a set first.
 */
using System.Collections.Generic;

namespace galnovex {
internal static class hdzdt {
	#region comment
	/// <summary>
	/// Clears the arrays underlying the buffer.
	/// </summary>
	/// <param name="data">The buffer to clear.</param>
	#endregion
	public static void xyckz(this twqcv<byte> data) {
		if (!htqxy.gdzcc) {
			return;
		}
		if (data.uvgli) {
			return;
		}
		// A buffer with aiiww set passes its single yqnzg array directly and builds no set.
		if (data.aiiww) {
			qbjsu<byte>.lsrtl.ktqav(data.yqnzg, htqxy.ebmtd);
			return;
		}
		// A set of byte[] compares by reference, so an array shared by several parts is passed on
		// only once.
		System.Collections.Generic.HashSet<byte[]> arrays = new System.Collections.Generic.HashSet<byte[]>();
		hdzdt.gjgud(data, arrays);
		foreach (byte[] array in arrays) {
			if (array != null) {
				qbjsu<byte>.lsrtl.ktqav(array, htqxy.ebmtd);
			}
		}
	}
	private static void gjgud(twqcv<byte> data, System.Collections.Generic.HashSet<byte[]> arrays) {
		foreach (twqcv<byte> part in data.elcvz) {
			if (part.wptwu) {
				// Parts with wptwu set are walked again, so nesting of any depth ends in the one
				// set.
				hdzdt.gjgud(part, arrays);
			} else {
				arrays.Add(part.yqnzg);
			}
		}
	}
}
}
