/*
 * The binder secret of a key schedule (for pre-shared key binders), exactly one hash long; the
 * conversions throw for a default value.
 */
namespace galnovex
{
	/// <summary>
	/// Allows only read-only usage.
	/// </summary>
	internal struct rmvlw : System.IEquatable<rmvlw> {

		public rmvlw(qebve secret, koluc hashSize) {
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

		public bool IsInitialized {
			get {return isInitialized;}
		}

		/// <summary>
		/// Throws <see cref="System.InvalidOperationException"/>
		/// when structure is not initialized.
		/// </summary>
		public void EnsureInitialized() {
			if (!isInitialized) mvphh.xvcdw<rmvlw>();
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

		public bool Equals(rmvlw other) {
			return (value.Equals(other.value) &&
				hashSize.Equals(other.hashSize));
		}

		public override bool Equals(object obj) {
			if (obj == null) return false;
			return obj is rmvlw && Equals((rmvlw)obj);
		}

		public override int GetHashCode() {
			return ((value.GetHashCode() * 397) ^
				hashSize.GetHashCode());
		}

		public override string ToString() {
			return vsbil.qxubk("rmvlw: HashHashSizeInBytes: {0}, Secret: {1}",
				(object)hashSize, (object)value);
		}

		public static implicit operator qebve (rmvlw binderSecret) {
			binderSecret.EnsureInitialized();
			return binderSecret.value;
		}

		public static implicit operator twqcv<byte> (rmvlw binderSecret) {
			binderSecret.EnsureInitialized();
			return binderSecret.Bytes;
		}

	}
}
