/*
 * An extension collection keyed by extension type, built on pnhkx, with instances recycled through
 * a shared pool of 50. hmyer takes an instance from the pool and prepares it with lqjdn; Dispose
 * clears it and returns it to its owning pool when htqxy.bqmgj holds. dlpze sums the aooxl length
 * of each extension and caches the total. btdla exposes a shared empty collection whose mutators
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galnovex
{
	internal class zyngk : pnhkx<gnrok, qiird>, vtijz, IDisposable
	{
		private class EmptyExtensions : vtijz, IDisposable
		{
			public IEnumerable<qiird> zuafg
			{
				get
				{
					return Enumerable.Empty<qiird>();
				}
			}

			public rhmoy<qiird> LastExtension
			{
				get
				{
					return rhmoy<qiird>.tlfzp;
				}
			}

			public int guakl
			{
				get
				{
					return 0;
				}
			}

			public rhmoy<qiird> FirstOccurrence(gnrok type)
			{
				return rhmoy<qiird>.tlfzp;
			}

			public int dlpze()
			{
				return 0;
			}

			public bool ValidOccurrence(gnrok type)
			{
				return false;
			}

			public void ncjhb(qiird extension)
			{
			}

			public void ResetExtensionsAndRecreate()
			{
			}

			public void Dispose()
			{
			}
		}

		private readonly zbuhz<zyngk> ownerPool;
		public const string jhizm = "HandshakeExtensionsOwner - Extension {0} could not be added to extension collection. Check that the handshake message contains only one extension of the same type.";
		private const string ReplaceNotFoundMessage = "Could not find to be replaced extension.";
		private const int PoolSize = 50;
		private static vtijz emptyInstance;
		private static zbuhz<zyngk> sharedPool;
		private int? cachedLength;
		private int cachedCount;
		private yymrw disposeState;

		static zyngk()
		{
			emptyInstance = new EmptyExtensions();
			// The pool factory passes sharedPool in, so pooled instances know where to return;
			// instances from the public constructor have no pool and are never returned.
			sharedPool = new zbuhz<zyngk>(PoolSize, () => new zyngk(sharedPool));
		}

		public IEnumerable<qiird> zuafg
		{
			get
			{
				return ysnxz;
			}
		}

		public rhmoy<qiird> LastExtension
		{
			get
			{
				if (Count != 0)
				{
					// ctgvi(Count - 1) supplies the last entry by position.
					return (rhmoy<qiird>)ctgvi(Count - 1).Value;
				}
				return rhmoy<qiird>.tlfzp;
			}
		}

		public int guakl
		{
			get
			{
				return Count;
			}
		}

		public static vtijz btdla
		{
			get
			{
				return emptyInstance;
			}
		}

		public rhmoy<qiird> FirstOccurrence(gnrok type)
		{
			qiird value;
			if (!TryGetValue(type, out value))
			{
				return rhmoy<qiird>.tlfzp;
			}
			return (rhmoy<qiird>)value;
		}

		public int dlpze()
		{
			// The cache is reused only while the count is unchanged; ncjhb replaces an entry
			// without changing the count, so it clears the cache itself.
			if (cachedLength.HasValue && cachedCount == this.guakl)
			{
				return this.cachedLength.Value;
			}
			cachedCount = this.guakl;
			cachedLength = new int?(ComputeLength());
			return this.cachedLength.Value;
		}

		public bool ValidOccurrence(gnrok type)
		{
			return ContainsKey(type);
		}

		public void ncjhb(qiird extension)
		{
			ResetLength();
			// The replacement takes the position of the existing entry of the same type, and a
			// missing type throws.
			int num = hnclo(extension.mgmcj);
			if (num == -1)
			{
				throw new ArgumentException("Could not find to be replaced extension.");
			}
			mychm(num, extension);
		}

		public void ResetExtensionsAndRecreate()
		{
			ResetLength();
		}

		public void qeukc(qiird extension)
		{
			// A duplicate type lets the base ArgumentException escape here, while detsy wraps it
			// in rhhcr and names the type.
			Add(extension.mgmcj, extension);
		}

		public void detsy(qiird extension)
		{
			try
			{
				Add(extension.mgmcj, extension);
			}
			catch (ArgumentException ex)
			{
				throw new rhhcr(vsbil.yaxws("HandshakeExtensionsOwner - Extension {0} could not be added to extension collection. Check that the handshake message contains only one extension of the same type.", extension.mgmcj), ex);
			}
		}

		public void lqjdn()
		{
			cachedLength = null;
			// Runs on each instance taken from the pool, before the caller gets it.
			disposeState.cdccz();
		}

		public void Dispose()
		{
			// Clearing and returning to the pool happen only when ybhbw is false and xwqpj
			// succeeds.
			if (!disposeState.ybhbw && disposeState.xwqpj())
			{
				Clear();
				if (ownerPool != null && htqxy.bqmgj)
				{
					ownerPool.bopge(this);
				}
			}
		}

		public static zyngk hmyer()
		{
			zyngk instance = sharedPool.arrpo();
			instance.lqjdn();
			return instance;
		}

		private zyngk(zbuhz<zyngk> pool)
		{
			ownerPool = pool;
			disposeState = new yymrw();
		}

		public zyngk()
		{
			disposeState = new yymrw();
		}

		private int ComputeLength()
		{
			int num = 0;
			using (pnhkx<gnrok, qiird>.npodl.ftqhp enumerator = ysnxz.kwgpk())
			{
				while (enumerator.MoveNext())
				{
					qiird current = enumerator.Current;
					// Adds each extension's full encoded size, including its 4 bytes of type and
					// length.
					num += current.aooxl();
				}
			}
			return num;
		}

		private void ResetLength()
		{
			cachedLength = null;
		}
	}
}
