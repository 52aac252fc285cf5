namespace galnovex {
	#pragma warning disable 1591
	using System;
	using System.Runtime.CompilerServices;
	#pragma warning restore 1591


	/// <summary>
	/// Allows only read-only usage.
	/// </summary>
	internal struct SecretContext : System.IEquatable<SecretContext> {

		public SecretContext(twqcv<byte> context) {
			this = default(SecretContext);
			value = context;
			isInitialized = true;
		}

		[twiit]
		private twqcv<byte> value;
		[twiit]
		private bool isInitialized;

	  public bool IsInitialized {
	    get {return isInitialized;}
	  }

		public twqcv<byte> Value {
			get {return value;}
		}

		/// <summary>
		/// Equality compares only the context bytes. A default instance and an initialized one
		/// holding the same value are equal.
		/// </summary>
		public bool Equals(SecretContext other) {
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj) {
			if (obj == null) return false;
			return obj is SecretContext && Equals((SecretContext)obj);
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}

		public static implicit operator twqcv<byte> (SecretContext context) {
			// Reading a default instance through this conversion throws.
			if (!context.IsInitialized) mvphh.xvcdw<SecretContext>();
			return context.Value;
		}

	} // SecretContext

	internal static class SecretExpansion {
		/// <summary>
		/// Expands the given secret with a label and context to the hash length.
		/// </summary>
		/// <param name="secret">Given secret.</param>
		/// <param name="label">Label.</param>
		/// <param name="context">Context.</param>
		/// <param name="hashingAlgorithm">Algorithm for hashing.</param>
		/// <returns>Expanded secret.</returns>
		public static qebve DeriveSecret(qebve secret, ivzgx label,
		  adims context, Rebex.Security.Cryptography.HashingAlgorithmId hashingAlgorithm) {
			// The output length equals the hash length of the chosen algorithm.
			return ExpandLabel(secret, label, (SecretContext)context, (int)hzbcf.ifgmo(hashingAlgorithm), hashingAlgorithm);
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
		public static qebve ExpandLabel(qebve secret, ivzgx label, SecretContext context,
		  int lengthInBytes, Rebex.Security.Cryptography.HashingAlgorithmId hashingAlgorithm) {
			twqcv<byte> info = CreateLabel(label, context, lengthInBytes);
			entfv expanded = vxlma.kbcdz((epfek)secret, info,
			  (int)hzbcf.ifgmo(hashingAlgorithm), lengthInBytes, hashingAlgorithm);

			hdzdt.xyckz(info);
			return (qebve)expanded;
		}

		private static twqcv<byte> CreateLabel(ivzgx label, SecretContext context, int lengthInBytes) {
			twqcv<byte> bytes = context.Value;
			int contextLength = bytes.qbpqu;
			bytes = label.dkqxx;
			int labelLength = bytes.qbpqu;

			// The 4 extra bytes are a 2-byte output length, a 1-byte label length and a 1-byte
			// context length. Example: a 10-byte label and a 32-byte context give 46 bytes.
			int length = 4 + labelLength + contextLength;

			twqcv<byte> result = eyczm.ruzyn(qbjsu<byte>.lsrtl.drslp(length), 0, length);

			using (ddacc writer = rfrkf.ayhmb.vndug(result)) {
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
	} // SecretExpansion
}
