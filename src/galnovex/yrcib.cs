/*
 * The client-side secret of a key schedule, exactly one hash long; kvssf is true only for a value
 * built through the constructor, and the conversions throw for a default value.
 */
namespace galnovex
{
	/// <summary>
	/// Allows only read-only usage.
	/// </summary>
	internal struct yrcib : System.IEquatable<yrcib> {

		public yrcib(qebve secret, koluc hashSize) {
			secret.idwzu();
			hashSize.tqnkc();
			// The secret must be exactly hashSize bytes long, otherwise the constructor throws.
			if (secret.vjogk.Length != (int)(hashSize))
				throw new System.ArgumentException("secret");
			value = secret;
			this.hashSize = hashSize;
			isInitialized = true;
		}

		[twiit]
		private qebve value;
		[twiit]
		private koluc hashSize;
		[twiit]
		private bool isInitialized;

		public bool kvssf {
			get {return isInitialized;}
		}

		/// <summary>
		/// Throws <see cref="System.InvalidOperationException"/>
		/// when structure is not initialized.
		/// </summary>
		public void EnsureInitialized() {
			if (!isInitialized) mvphh.xvcdw<yrcib>();
		}

		public twqcv<byte> Bytes {
			get {
				return value.vjogk;
			}
		}

		public koluc HashSize {
			get {
				return hashSize;
			}
		}

		public bool Equals(yrcib other) {
			return (value.Equals(other.value) &&
				hashSize.Equals(other.hashSize));
		}

		public override bool Equals(object obj) {
			if (obj == null) return false;
			return obj is yrcib && Equals((yrcib)obj);
		}

		public override int GetHashCode() {
			return ((value.GetHashCode() * 397) ^
				hashSize.GetHashCode());
		}

		public override string ToString() {
			return vsbil.qxubk("yrcib: HashHashSizeInBytes: {0}, Secret: {1}",
				(object)hashSize, (object)value);
		}

		public static implicit operator qebve (yrcib clientSecret) {
			clientSecret.EnsureInitialized();
			return clientSecret.value;
		}

		public static implicit operator twqcv<byte> (yrcib clientSecret) {
			clientSecret.EnsureInitialized();
			return clientSecret.Bytes;
		}

	}
}
