namespace galnovex
{
	/// <summary>
	/// Object pool whose create, reset and release steps are named aante, jglzq and zlnnp; a thin
	/// layer over ObjectPool.
	/// </summary>
	internal abstract class taryn<T> : ObjectPool<T>
	{
		protected taryn(int size) : base(size)
		{
		}

		/// <summary>
		/// Builds a new item when the pool is empty.
		/// </summary>
		protected abstract T aante();

		/// <summary>
		/// Resets an item being returned.
		/// </summary>
		protected virtual void jglzq(T item)
		{
		}

		/// <summary>
		/// Releases an item the pool does not keep.
		/// </summary>
		protected virtual void zlnnp(T item)
		{
		}

		protected sealed override T CreateItem()
		{
			return this.aante();
		}

		protected sealed override void OnReturn(T material)
		{
			this.jglzq(material);
		}

		protected sealed override void Destroy(T material)
		{
			this.zlnnp(material);
		}

		/// <summary>
		/// Takes an idle item or builds one.
		/// </summary>
		public T arrpo()
		{
			return this.Take();
		}

		/// <summary>
		/// Gives an item back to the pool.
		/// </summary>
		public void bopge(T item)
		{
			this.Return(item);
		}
	}
}
