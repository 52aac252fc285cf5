/*
 * The context one operation of the TLS channel runs in (evwxl): the connection's id, name and log
 * (kqsgp, xkxkh, hnhfx), the operation (xmbxg) and whether its message is processed even when it
 * is already finished (ltbds). It counts the acknowledgements still due: fgdaz sets how many,
 * mrnkt asks for one more and ezgsh gives one; the one that brings the count to zero releases the
 * context through amdra, which hands a pooled context back to its pool (a subclass that is not
 * pooled resets its operation instead) and arms the count again. scdbd releases it at once.
 * xmmcy creates the empty context a pool holds, which fgdaz fills on each checkout.
 */
using System.Threading;

namespace galnovex
{
	internal class olezt : evwxl
	{
		private int id;

		private string name;

		private ewqgn operation;

		private bool processFinished;

		private lmfev log;

		private int acknowledgements;

		private int pending;

		private taryn<olezt> pool;

		protected olezt()
		{
		}

		public olezt(int id, string name, ewqgn operation, bool processFinished, lmfev log)
		{
			fgdaz(id, name, operation, processFinished, log, 1, null);
		}

		/// <summary>
		/// Creates an empty context for a pool; fgdaz fills it when it is taken out.
		/// </summary>
		public static olezt xmmcy()
		{
			return new olezt();
		}

		public int kqsgp
		{
			get { return id; }
		}

		public string xkxkh
		{
			get { return name; }
		}

		public lmfev hnhfx
		{
			get { return log; }
		}

		public ewqgn xmbxg
		{
			get { return operation; }
		}

		public bool ltbds
		{
			get { return processFinished; }
		}

		/// <summary>
		/// Sets every field at once: size is the number of acknowledgements after which the
		/// context is released, and pool (null for a context that is not pooled) is where a
		/// released context goes back to.
		/// </summary>
		public void fgdaz(int id, string name, ewqgn operation, bool flag, lmfev bufferManager, int size, taryn<olezt> callback)
		{
			this.id = id;
			this.name = name;
			this.operation = operation;
			this.processFinished = flag;
			this.log = bufferManager;
			this.acknowledgements = size;
			this.pending = size;
			this.pool = callback;
		}

		/// <summary>
		/// Asks for one more acknowledgement before the context is released; returns how many are
		/// due now.
		/// </summary>
		public int mrnkt()
		{
			return Interlocked.Increment(ref pending);
		}

		/// <summary>
		/// Gives one acknowledgement; the one that brings the count to zero releases the context.
		/// Returns how many are still due.
		/// </summary>
		public int ezgsh()
		{
			int left = Interlocked.Decrement(ref pending);
			if (left == 0)
			{
				Release();
			}
			return left;
		}

		/// <summary>
		/// Releases the context without waiting for the acknowledgements still due.
		/// </summary>
		public void scdbd()
		{
			Release();
		}

		/// <summary>
		/// Runs when the context is released: a pooled context goes back to its pool.
		/// </summary>
		protected virtual void amdra()
		{
			taryn<olezt> owner = pool;
			if (owner != null)
			{
				pool = null;
				owner.bopge(this);
			}
		}

		private void Release()
		{
			Interlocked.Exchange(ref pending, acknowledgements);
			amdra();
		}
	}
}
