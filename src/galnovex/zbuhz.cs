/*
 * Subclass of taryn that takes its create, reset and release steps from delegates; create is
 * required, while reset and release may be null and are then skipped.
 */
using System;

namespace galnovex {
	internal class zbuhz<T> : taryn<T> {
		private readonly Func<T> create; // can't be null
		private readonly Action<T> reset;
		private readonly Action<T> release;

		public zbuhz(int capacity, Func<T> create) : base(capacity) {
			if (create == null) {
				throw new ArgumentNullException("create");
			}
			this.create = create;
		}

		/// <summary>
		/// Reset and release are assigned after the chained constructor has checked create.
		/// </summary>
		public zbuhz(int capacity, Func<T> create, Action<T> reset, Action<T> release)
			: this(capacity, create) {
			this.reset = reset;
			this.release = release;
		}

		protected override void jglzq(T item) {
			if (this.reset != null) this.reset(item);
		}

		protected override T aante() {
			return this.create.Invoke();
		}

		protected override void zlnnp(T item) {
			if (this.release != null) this.release(item);
		}
	}
}
