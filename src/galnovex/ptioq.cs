/*
 * The base secret of a key schedule, a pseudo-random key exactly one hash long; ljveb is true
 * only for a value built through the constructor, and the conversions throw for a default value.
 */
namespace galnovex
{
	/// <summary>
	/// Allows only read-only usage.
	/// </summary>
	internal struct ptioq : System.IEquatable<ptioq> {

		public ptioq(epfek secret, koluc hashSize) {
			secret.ikkis();
			hashSize.tqnkc();
			// The secret must be exactly hashSize bytes long, otherwise the constructor throws.
			if (secret.rkfyo.Length != (int)(hashSize))
				throw new System.ArgumentException("secret");
			value = secret;
			this.hashSize = hashSize;
			isInitialized = true;
		}

		[twiit]
		private epfek value;
		[twiit]
		private koluc hashSize;
		[twiit]
		private bool isInitialized;

		public bool ljveb {
			get {return isInitialized;}
		}

		/// <summary>
		/// Throws <see cref="System.InvalidOperationException"/>
		/// when structure is not initialized.
		/// </summary>
		public void EnsureInitialized() {
			if (!isInitialized) mvphh.xvcdw<ptioq>();
		}

		public twqcv<byte> Bytes {
			get {
				return value.rkfyo;
			}
		}

		public koluc HashSize {
			get {
				return hashSize;
			}
		}

		public bool Equals(ptioq other) {
			return (value.Equals(other.value) &&
				hashSize.Equals(other.hashSize));
		}

		public override bool Equals(object obj) {
			if (obj == null) return false;
			return obj is ptioq && Equals((ptioq)obj);
		}

		public override int GetHashCode() {
			return ((value.GetHashCode() * 397) ^
				hashSize.GetHashCode());
		}

		public override string ToString() {
			return vsbil.qxubk("ptioq: HashHashSizeInBytes: {0}, Secret: {1}",
				(object)hashSize, (object)value);
		}

		/// <summary>
		/// These conversions throw on a default instance, so an uninitialized secret can never be
		/// read through them.
		/// </summary>
		public static implicit operator epfek (ptioq baseSecret) {
			baseSecret.EnsureInitialized();
			return baseSecret.value;
		}

		public static implicit operator twqcv<byte> (ptioq baseSecret) {
			baseSecret.EnsureInitialized();
			return baseSecret.Bytes;
		}

		public static implicit operator qebve (ptioq baseSecret) {
			baseSecret.EnsureInitialized();
			return (qebve)baseSecret.value;
		}

	}
}
