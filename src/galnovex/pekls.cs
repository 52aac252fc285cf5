/*
 * The context bytes of an HKDF label (transcript hash or empty); read-only.
 */
namespace galnovex {
	/// <summary>
	/// Allows only read-only usage.
	/// </summary>
	internal struct pekls : System.IEquatable<pekls> {

		public pekls(twqcv<byte> context) {
			this = default(pekls);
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
		public bool Equals(pekls other) {
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj) {
			if (obj == null) return false;
			return obj is pekls && Equals((pekls)obj);
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}

		public static implicit operator twqcv<byte> (pekls context) {
			// Reading a default instance through this conversion throws.
			if (!context.IsInitialized) mvphh.xvcdw<pekls>();
			return context.Value;
		}

	} // pekls
}
