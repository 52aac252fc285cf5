using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Rebex.Internal.ExtendedProperties
{
	/// <summary>
	/// Represents internal thread-safe extended key-value tuples.
	/// Supports immediate visibility of all changes in all threads.
	/// </summary>
	internal class NodeExtendedProperties : IEnumerable, IExtendedProperties
	{
		/// <summary>
		/// Well-known keys for values the file system stores on a node; they share one dictionary
		/// with any other entries, so other keys must not reuse these strings.
		/// </summary>
		public const string FsAttributes = "___Rebex.Vfs_Attributes___";
		public const string FsDateTimeInfo = "___Rebex.Vfs____DateTimeInfo";
		public const string IsRootDirectory = "___Rebex.Vfs___IsRootDirectory";
		public const string Mount = "___Rebex.MountContext";
		public const string CanLinkHideExistingNode = "___Rebex.CanLinkHideExistingNode";

		/// <summary>
		/// Spelling is kept as it stands because the string itself is the key; changing it would
		/// orphan values stored under the old key.
		/// </summary>
		public const string OriginalFileSystemKey = "___Rebex.OriginaFsToVfsAdapter_ItemInfoKey__";
		private const string DisplayName = "VFS - Extended properties";

		public const string IsPlaceholderNode = "___Rebex.Vfs___IsPlaceholderNode";

		private readonly ConcurrentDictionary<string, object> extended;

		public NodeExtendedProperties()
		{
			extended = new ConcurrentDictionary<string, object>();
		}

		/// <summary>
		/// Gets the number of key/value pairs contained in the <see cref="NodeExtendedProperties"/>.
		/// </summary>
		/// <returns>The number of key/value pairs contained in the <see cref="NodeExtendedProperties"/>.</returns>
		public int Count => extended.Count;

		/// <summary>
		/// Gets an <see cref="ICollection{T}"/> containing the keys of the <see cref="NodeExtendedProperties"/>. 
		/// </summary>
		/// <returns>An <see cref="ICollection{T}"/> containing the keys of the <see cref="NodeExtendedProperties"/>.</returns>
		public ICollection<string> Keys => extended.Keys;

		/// <summary>
		/// Gets an <see cref="ICollection{T}"/> containing the values of the <see cref="NodeExtendedProperties"/>.
		/// </summary>
		/// <returns>An <see cref="ICollection{T}"/> object containing the values in the <see cref="NodeExtendedProperties"/>.</returns>
		public ICollection<object> Values => extended.Values;

		/// <summary>
		/// Gets or sets the value with the specified key.
		/// </summary>
		/// <param name="key">Key used to locate the value.</param>
		/// <returns>The value of the key-value pair with the specified key.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
		/// <exception cref="KeyNotFoundException">When key is not found.</exception>
		public object this[string key]
		{
			get
			{
				// Throws KeyNotFoundException on a missing key; use TryGetProperty or TryGetValue
				// when absence is expected.
				return extended[key];
			}
			set
			{
				// The setter adds or overwrites without throwing, unlike the getter.
				extended[key] = value;
			}
		}

		public bool TryGetProperty(string key, out object value)
		{
			return extended.TryGetValue(key, out value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)extended).GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator that iterates through the <see cref="NodeExtendedProperties"/>.
		/// </summary>
		/// <returns>An <see cref="IEnumerator{T}"/> for the <see cref="NodeExtendedProperties"/>.</returns>
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			// The enumerator does not lock the dictionary; it tolerates concurrent changes but may
			// or may not reflect them.
			return extended.GetEnumerator();
		}

		/// <summary>
		/// Adds or updates existing value with specified key.
		/// </summary>
		/// <param name="key">Key of added or updated property.</param>
		/// <param name="value">Value of added or updated property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
		public void AddOrUpdate(string key, object value)
		{
			// Last writer wins: the update delegate ignores the stored value and always stores the
			// new one.
			extended.AddOrUpdate(key, value, (k, v) => value);
		}

		/// <summary>
		/// Determines whether the <see cref="NodeExtendedProperties"/> contains the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the <see cref="NodeExtendedProperties"/>.</param>
		/// <returns><see langword="true"/> if the <see cref="NodeExtendedProperties"/> contains an element with the specified key; otherwise, <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
		public bool Contains(string key)
		{
			return extended.ContainsKey(key);
		}

		/// <summary>
		/// Removes the prop with the specified key from the <see cref="NodeExtendedProperties"/>.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		/// <returns><see langword="true"/> if the element is successfully removed; otherwise, <see langword="false"/>. 
		/// This method also returns <see langword="false"/> if key was not found in the original <see cref="NodeExtendedProperties"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
		public bool Remove(string key)
		{
			object unused;
			return extended.TryRemove(key, out unused);
		}

		/// <summary>
		/// On a miss, the tuple holds false and a null value.
		/// </summary>
		public Tuple<bool, object> TryGetValue(string key)
		{
			object value;
			return Tuple.Create(extended.TryGetValue(key, out value), value);
		}

		/// <summary>
		/// Returns a string that represents the current <see cref="NodeExtendedProperties"/>.
		/// </summary>
		/// <returns>A string that represents the current <see cref="NodeExtendedProperties"/>.</returns>
		public override string ToString()
		{
			return DisplayName;
		}
	}
}
