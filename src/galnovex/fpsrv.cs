namespace galnovex
{
	using System.Collections.Generic;
	using System;

	/// <summary>
	/// Holds at most one key set per named group and disposes them on rizpn or Dispose.
	/// </summary>
	internal class fpsrv
	{
		private readonly IDictionary<Rebex.Net.NamedGroup, ymzwh> keysByGroup;

		private bool disposed;

		public fpsrv()
		{
			keysByGroup = new Dictionary<Rebex.Net.NamedGroup, ymzwh>();
		}

		public IEnumerable<ymzwh> vkwfp
		{
			get
			{
				AssertNotDisposed();
				return keysByGroup.Values;
			}
		}

		public void suvsg(ymzwh keysForNamedGroup)
		{
			AssertNotDisposed();
			if (keysForNamedGroup == null)
			{
				throw new ArgumentNullException("keysForNamedGroup");
			}
			// Dictionary.Add throws on a duplicate group, so a second key set for the same group
			// is rejected.
			keysByGroup.Add(keysForNamedGroup.vvgfm, keysForNamedGroup);
		}

		public ymzwh cyzvu(Rebex.Net.NamedGroup namedGroup)
		{
			AssertNotDisposed();
			ymzwh keys;
			// Returns null when the group has no entry.
			keysByGroup.TryGetValue(namedGroup, out keys);
			return keys;
		}

		public bool fiwbb(Rebex.Net.NamedGroup namedGroup)
		{
			AssertNotDisposed();
			return keysByGroup.ContainsKey(namedGroup);
		}

		public void rizpn()
		{
			AssertNotDisposed();
			foreach (KeyValuePair<Rebex.Net.NamedGroup, ymzwh> pair in keysByGroup)
			{
				pair.Value.Dispose();
			}
			keysByGroup.Clear();
		}

		public void Dispose()
		{
			Dispose(true);
			// Dispose is not guarded, so a second call reaches rizpn while disposed is already
			// true and the assertion throws.
			disposed = true;
		}

		protected virtual void AssertNotDisposed()
		{
			if (disposed)
			{
				mvphh.vatvz(GetType());
			}
		}

		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				rizpn();
			}
		}
	}
}
