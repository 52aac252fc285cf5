using System;
using System.Collections;
using System.Collections.Generic;

namespace galnovex {
	/// <summary>
	/// Thread-safe list collection.
	/// </summary>
	/// <typeparam name="T">The type of elements.</typeparam>
	internal class ziuqi<T> : IEnumerable<T> {
		/// <summary>
		/// Every access is made under syncRoot; the inner list is never handed out.
		/// </summary>
		private readonly List<T> list;
		private readonly object syncRoot; // for thread-safety

		/// <summary>
		/// Instantiate a new List
		/// </summary>
		public ziuqi() {
			list = new List<T>();
			this.syncRoot = new object();
		}

		/// <summary>
		/// Add a value to the list
		/// </summary>
		/// <param name="item">The item to add</param>
		public void cyjhv(T item) {
			lock (this.syncRoot) {
				this.list.Add(item);
			}
		}

		/// <summary>
		/// Adds the elements of a collection to the end of the list
		/// </summary>
		/// <param name="items">Collection of items to add</param>
		public void wgvzq(IEnumerable<T> items) {
			lock (this.syncRoot) {
				// The items sequence is enumerated while the lock is held, so it must not touch
				// this list.
				this.list.AddRange(items);
			}
		}

		/// <summary>
		/// Remove a value from the list
		/// </summary>
		/// <param name="item">The item to remove</param>
		public void oqrle(T item) {
			lock (this.syncRoot) {
				// Only the first equal item is removed, and a missing item is ignored.
				this.list.Remove(item);
			}
		}

		/// <summary>
		/// Determines whether an element is in the list
		/// </summary>
		/// <param name="item">The item to locate in the list</param>
		public bool Contains(T item) {
			lock (this.syncRoot) {
				return this.list.Contains(item);
			}
		}
		/// <summary>
		/// Converts to a list
		/// </summary>
		public List<T> ToList() {
			lock (this.syncRoot) {
				return new List<T>(this.list);
			}
		}

		/// <summary>
		/// Returns the number of items in the list
		/// </summary>
		public int fwizo {
			get {
				lock (this.syncRoot) {
					return list.Count;
				}
			}
		}

		/// <summary>
		/// Removes and returns the first item from the collection.
		/// </summary>
		/// <remarks>Returns an empty result if the collection is empty.</remarks>
		public rhmoy<T> zqrxt() {
			lock (this.syncRoot) {
				// An empty list gives an empty result rather than an exception.
				if (this.list.Count == 0) return bwznh.txibv<T>();
				var first = bwznh.auxjd<T>(this.list[0]);
				// Removing index 0 shifts every remaining item, so the cost grows with the list
				// length.
				this.list.RemoveAt(0);
				return first;
			}
		}

		/// <summary>
		/// Returns an array containing all items in the list.
		/// </summary>
		public T[] ToArray() {
			lock (this.syncRoot) {
				return this.list.ToArray();
			}
		}

		/// <summary>
		/// Gets an enumerator that allows enumerating all items in the list.
		/// </summary>
		public IEnumerator<T> GetEnumerator() {
			// Enumerates a snapshot, so changes made during enumeration neither show up nor throw.
			return this.ToList().GetEnumerator();
		}

		/// <summary>
		/// Gets an untyped enumerator for the collection
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		/// <summary>
		/// Returns the value at the given index
		/// </summary>
		/// <param name="index">Collection index</param>
		public T this[int index] {
			get {
				lock (this.syncRoot) {
					// An out-of-range index throws from the inner list while the lock is held; the
					// lock is still released.
					return list[index];
				}
			}
		}

		/// <summary>
		/// Removes all items from the collection
		/// </summary>
		public void dlppe() {
			lock (this.syncRoot) {
				this.list.Clear();
			}
		}
	}
}
