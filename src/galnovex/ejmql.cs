namespace galnovex
{
	/// <summary>
	/// A named group id together with whether a key share is generated for it up front.
	/// Two values are equal when both the id and the flag are equal.
	/// </summary>
	internal readonly struct ejmql : System.IEquatable<ejmql>
	{
		private readonly xlwwu id;
		private readonly bool keyShare;

		public ejmql(xlwwu id, bool keyShare)
		{
			this.id = id;
			this.keyShare = keyShare;
		}

		/// <summary>
		/// The named group id.
		/// </summary>
		public xlwwu kbcip
		{
			get { return id; }
		}

		/// <summary>
		/// True when a key share for this group is sent in the first hello.
		/// </summary>
		public bool yhibr
		{
			get { return keyShare; }
		}

		public bool Equals(ejmql other)
		{
			return id == other.id && keyShare == other.keyShare;
		}

		public override bool Equals(object obj)
		{
			return obj is ejmql && Equals((ejmql)obj);
		}

		public override int GetHashCode()
		{
			return ((int)id << 1) | (keyShare ? 1 : 0);
		}
	}
}
