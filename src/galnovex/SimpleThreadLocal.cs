using System;
using System.Collections.Concurrent;
using System.Linq;

namespace galnovex {
	/// <summary>Per-thread value that is created by an initializer on first access on each thread.</summary>
	/// <typeparam name="T">Type of the value.</typeparam>
	internal class SimpleThreadLocal<T> : IDisposable
	{
		/// <summary>
		/// Caches either the created value or the exception the factory threw, so every later read
		/// on that thread rethrows the same error.
		/// </summary>
		private class ValueHolder {
			private T value;
			private Exception exception;

			public T Value {
				get {
					if (this.Error != null) throw this.Error;
					return this.value;
				}
				private set { this.value = value; }
			}
			private Exception Error { get { return this.exception; } set { this.exception = value; } }

			public static implicit operator ValueHolder(T value) {
				return new ValueHolder { Value = value };
			}

			public static implicit operator ValueHolder(Exception exception) {
				return new ValueHolder { Error = exception };
			}
		}

		private readonly Func<int, ValueHolder> valueFactory;

		private readonly ConcurrentDictionary<int, ValueHolder> values;

		private bool disposed;

		#region creating and initializing

		public SimpleThreadLocal() {
			// Without a factory each thread starts with default(T).
			this.valueFactory = threadId => default(T);
			this.values = new ConcurrentDictionary<int, ValueHolder>();
		}

		// Constructor that takes a function used to create the value
		public SimpleThreadLocal(Func<T> valueFactory) {
			if (valueFactory == null) {
				throw new ArgumentNullException("valueFactory");
			}
			this.valueFactory = threadId => {
				try {
					return valueFactory();
				}
				catch (Exception ex) {
					// The failure is stored through the implicit conversion rather than thrown, so
					// GetOrAdd still records an entry for this thread.
					return ex;
				}
			};
			this.values = new ConcurrentDictionary<int, ValueHolder>();
		}

		#endregion

		#region public properties

		public T Value {
			get {
				this.CheckDisposed();
				// Threads are keyed by their hash code, and GetOrAdd may call the factory more
				// than once under a race, keeping only one result.
				return this.values.GetOrAdd(System.Threading.Thread.CurrentThread.GetHashCode(), this.valueFactory).Value;
			}
			set {
				this.CheckDisposed();
				// Setting a value replaces any cached error for this thread.
				this.values[System.Threading.Thread.CurrentThread.GetHashCode()] = value;
			}
		}

		public System.Collections.Generic.IList<T> Values {
			get {
				this.CheckDisposed();
				// Reading all values rethrows the first stored factory error met.
				return this.values.Values.Select(holder => holder.Value).ToList();
			}
		}

		/// <summary>Returns whether the value has been initialized (on that thread).</summary>
		public bool IsValueCreated {
			get {
				this.CheckDisposed();
				return this.values.ContainsKey(System.Threading.Thread.CurrentThread.GetHashCode());
			}
		}

		#endregion

		#region public methods

		public void Dispose() {
			if (this.disposed) return;
			this.Dispose(true);
			// The flag is set only after clearing, so a Dispose that throws can be retried.
			this.disposed = true;
			// Take this object off the finalization queue and prevent finalization code for this object from executing a second time.
			System.GC.SuppressFinalize(this);
		}

		/// <summary>Re-enables initialization for the current thread, if needed.</summary>
		public void Reset() {
			this.CheckDisposed();
			ValueHolder removed;
			this.values.TryRemove(System.Threading.Thread.CurrentThread.GetHashCode(), out removed);
		}

		/// <summary>Removes the values of all threads.</summary>
		public void Clear() {
			this.CheckDisposed();
			this.ClearValues();
		}

		protected virtual void Dispose(bool disposing) {
			// From the finalizer nothing is touched, since the dictionary may already be
			// finalized.
			if (!disposing) return;
			this.ClearValues();
		}

		#endregion

		#region private methods

		private void CheckDisposed() {
			if (this.disposed) throw new ObjectDisposedException(this.GetType().FullName);
		}

		private void ClearValues() {
			this.values.Clear();
		}

		#endregion

		~SimpleThreadLocal() {
			this.Dispose(false);
		}
	}
}
