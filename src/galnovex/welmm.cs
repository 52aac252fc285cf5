using System;

namespace galnovex
{
	/// <summary>
	/// A handler attached to TLS parameters; while one is attached, the plain channel is wrapped before TLS runs over it.
	/// </summary>
	internal class welmm
	{
		private Func<kgcaa, ectur, kgcaa> wrapper;

		/// <summary>
		/// Wraps the plain channel of a connection with the given role.
		/// </summary>
		public Func<kgcaa, ectur, kgcaa> fetxt
		{
			get { return wrapper; }
			set { wrapper = value; }
		}
	}
}
