/*
 * Pending operation slot of a connection: the connection id and name, the operation it serves,
 * the log and a count of holders. When the last holder releases it (ezgsh) the slot is handed
 * back (amdra): a pooled slot is cleared and returned to its pool.
 */
using System.Threading;

namespace galnovex
{
	internal class olezt : evwxl
	{
		private int id;
		private string name;
		private ewqgn operation;
		private bool forced;
		private lmfev log;
		private int holders;
		private taryn<olezt> pool;

		protected olezt()
		{
		}

		public olezt(int id, string name, ewqgn operation, bool forced, lmfev log)
		{
			this.id = id;
			this.name = name;
			this.operation = operation;
			this.forced = forced;
			this.log = log;
		}

		/// <summary>
		/// Creates an empty slot for a pool; fgdaz fills it on each checkout.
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
			get { return forced; }
		}

		/// <summary>
		/// Clears every field, so nothing of an earlier user is kept.
		/// </summary>
		public void scdbd()
		{
			id = 0;
			name = null;
			operation = null;
			forced = false;
			log = null;
			holders = 0;
			pool = null;
		}

		public void fgdaz(int id, string name, ewqgn operation, bool flag, lmfev bufferManager, int size, taryn<olezt> callback)
		{
			this.id = id;
			this.name = name;
			this.operation = operation;
			this.forced = flag;
			this.log = bufferManager;
			this.holders = size;
			this.pool = callback;
		}

		/// <summary>
		/// Adds a holder; returns the new count.
		/// </summary>
		public int mrnkt()
		{
			return Interlocked.Increment(ref holders);
		}

		/// <summary>
		/// Releases a holder; when none is left the slot is handed back. Returns the count left.
		/// </summary>
		public int ezgsh()
		{
			int left = Interlocked.Decrement(ref holders);
			if (left <= 0)
			{
				holders = 0;
				amdra();
			}
			return left;
		}

		/// <summary>
		/// Hands the slot back: a pooled slot is cleared and returned to its pool.
		/// </summary>
		protected virtual void amdra()
		{
			taryn<olezt> owner = pool;
			if (owner == null)
			{
				return;
			}
			scdbd();
			owner.bopge(this);
		}
	}
}
