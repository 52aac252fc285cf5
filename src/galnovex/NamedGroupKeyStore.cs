namespace galnovex
{
	using System.Collections.Generic;
	using System;

	/// <summary>
	/// Holds at most one key set per named group and disposes them on Clear or Dispose.
	/// </summary>
	internal class NamedGroupKeyStore
	{
		private readonly IDictionary<Rebex.Net.NamedGroup, ymzwh> keysByGroup;

		private bool disposed;

		public NamedGroupKeyStore()
		{
			keysByGroup = new Dictionary<Rebex.Net.NamedGroup, ymzwh>();
		}

		public IEnumerable<ymzwh> Keys
		{
			get
			{
				AssertNotDisposed();
				return keysByGroup.Values;
			}
		}

		public void Add(ymzwh keysForNamedGroup)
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

		public ymzwh Find(Rebex.Net.NamedGroup namedGroup)
		{
			AssertNotDisposed();
			ymzwh keys;
			// Returns null when the group has no entry.
			keysByGroup.TryGetValue(namedGroup, out keys);
			return keys;
		}

		public bool Contains(Rebex.Net.NamedGroup namedGroup)
		{
			AssertNotDisposed();
			return keysByGroup.ContainsKey(namedGroup);
		}

		public void Clear()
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
			// Dispose is not guarded, so a second call reaches Clear while disposed is already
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
				Clear();
			}
		}
	}
}
