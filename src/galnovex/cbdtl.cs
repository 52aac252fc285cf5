/*
 * HKDF-Expand-Label and Derive-Secret of the TLS 1.3 key schedule (RFC 8446 7.1).
 */
namespace galnovex {
	#pragma warning disable 1591
	using System;
	using System.Runtime.CompilerServices;
	#pragma warning restore 1591


	internal static class cbdtl {
		/// <summary>
		/// Expands the given secret with a label and context to the hash length.
		/// </summary>
		/// <param name="secret">Given secret.</param>
		/// <param name="label">Label.</param>
		/// <param name="context">Context.</param>
		/// <param name="hashingAlgorithm">Algorithm for hashing.</param>
		/// <returns>Expanded secret.</returns>
		public static qebve DeriveSecret(qebve secret, HkdfLabel label,
		  adims context, Rebex.Security.Cryptography.HashingAlgorithmId hashingAlgorithm) {
			// The output length equals the hash length of the chosen algorithm.
			return rnpsa(secret, label, new pekls(context.qfpzs), (int)hzbcf.ifgmo(hashingAlgorithm), hashingAlgorithm);
		}

		/// <summary>
		/// Expands the given secret with a label and context to the given length.
		/// </summary>
		/// <param name="secret">Given secret.</param>
		/// <param name="label">Label.</param>
		/// <param name="context">Context.</param>
		/// <param name="lengthInBytes">Length in bytes.</param>
		/// <param name="hashingAlgorithm">Algorithm for hashing.</param>
		/// <returns>Expanded secret.</returns>
		public static qebve rnpsa(qebve secret, HkdfLabel label, pekls context,
		  int lengthInBytes, Rebex.Security.Cryptography.HashingAlgorithmId hashingAlgorithm) {
			twqcv<byte> info = CreateLabel(label, context, lengthInBytes);
			entfv expanded = vxlma.kbcdz((epfek)secret, info,
			  (int)hzbcf.ifgmo(hashingAlgorithm), lengthInBytes, hashingAlgorithm);

			hdzdt.xyckz(info);
			return (qebve)expanded;
		}

		private static twqcv<byte> CreateLabel(HkdfLabel label, pekls context, int lengthInBytes) {
			twqcv<byte> bytes = context.Value;
			int contextLength = bytes.Length;
			bytes = label.Value;
			int labelLength = bytes.Length;

			// The 4 extra bytes are a 2-byte output length, a 1-byte label length and a 1-byte
			// context length. Example: a 10-byte label and a 32-byte context give 46 bytes.
			int length = 4 + labelLength + contextLength;

			twqcv<byte> result = eyczm.ruzyn(qbjsu<byte>.lsrtl.drslp(length), 0, length);

			using (ddacc writer = rfrkf.EmptyByteStream.vndug(result)) {
				// The output length is written as 16 bits, and the label and context lengths as
				// single bytes. Each of them must fit in that width, or the cast drops the high
				// bits.
				writer.qisrb((ushort)lengthInBytes);
				writer.knwvg((byte)labelLength);
				nabgr.zdcua(writer, label);
				writer.knwvg((byte)contextLength);
				nabgr.zdcua(writer, context);
			}

			return result;
		}
	} // cbdtl
}
