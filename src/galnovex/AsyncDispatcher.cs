/*
 * Runs callbacks on a context chosen at creation. That context is either one taken through ejqbg
 * or an AsyncOperation bound to the creating thread's SynchronizationContext, and with neither,
 * callbacks run inline on the calling thread. Create, CreateDetached and CreateFromCurrent choose
 * the source, then Post, Send and Complete dispatch through it. Post and Send may be called any
 * number of times, but after the one Complete every call throws.
 */
using System;
using System.ComponentModel;
using System.Threading;

#pragma warning disable 0618
#pragma warning disable 1591

namespace galnovex
{
	using es = Thread;

	internal class AsyncDispatcher
	{
		private readonly AsyncOperation asyncOperation;
		private readonly ejqbg capturedContext;   // captured context
		private bool completed = false;

		private AsyncDispatcher()
		{
			this.asyncOperation = AsyncOperationManager.CreateOperation(this);
		}

		private AsyncDispatcher(ejqbg captured_context)
		{
			this.capturedContext = captured_context;
		}

		public static AsyncDispatcher Create()
		{
			// The lookup is keyed by the current managed thread id. When its HasValue flag is set the
			// found context is used, otherwise an AsyncOperation captures this thread's
			// SynchronizationContext.
			var context = apygb.zpmnc<int, ejqbg>(ejqbg.bavpr, es.CurrentThread.ManagedThreadId);
			return context.HasValue ? new AsyncDispatcher(context.Value()) : new AsyncDispatcher();
		}

		public static AsyncDispatcher CreateDetached()
		{
			return new AsyncDispatcher(ejqbg.anvva());
		}

		public static AsyncDispatcher CreateFromCurrent()
		{
			return new AsyncDispatcher(ejqbg.yrxyw());
		}

		public static ejqbg.yafra DetachScope()
		{
			return ejqbg.ywsyk();
		}

		public static ejqbg.yafra CaptureScope()
		{
			return ejqbg.srqht();
		}

		bool RunsInline
		{
			get
			{
				// Runs inline only when no context was captured and the operation's context is
				// null or exactly the base SynchronizationContext type. Any subclass, such as the
				// Windows Forms one, makes calls post instead.
				return !this.HasCapturedContext()
					&& ((this.asyncOperation.SynchronizationContext == null)
					|| this.asyncOperation.SynchronizationContext.GetType() == typeof(SynchronizationContext));
			}
		}

		public bool IsUnbound
		{
			get
			{
				return !this.HasCapturedContext() || !this.capturedContext.wevye;
			}
		}

		void EnsureUsable()
		{
			if (this.completed) { throw new InvalidOperationException("Operation already completed."); }
			if (this.HasCapturedContext() && this.capturedContext.lqkml) { throw new InvalidOperationException("Operation already completed."); }
		}

		public void Complete<T>(bool sync, Action<T> operation, T user_state)
		{
			this.EnsureUsable();

			// Set before the callback runs, so a reentrant call from inside it already throws.
			this.completed = true;

			if (sync || this.RunsInline)
			{
				operation(user_state);
			}
			else if (this.HasCapturedContext())
			{
				this.capturedContext.Post(_ => operation((T)_), user_state);
			}
			else
			{
				this.asyncOperation.PostOperationCompleted(_ => { operation(user_state); }, null);
			}
		}

		public void Post<T>(Action<T> operation, T user_state)
		{
			this.EnsureUsable();

			if (this.HasCapturedContext())
			{
				this.capturedContext.Post(_ => operation((T)_), user_state);
			}
			else if (this.RunsInline)
			{
				operation(user_state);
			}
			else
			{
				this.asyncOperation.Post(_ => operation(user_state), null);
			}
		}

		public void Send<T>(Action<T> operation, T user_state)
		{
			this.EnsureUsable();

			if (this.HasCapturedContext())
			{
				this.capturedContext.Send(_ => operation((T)_), user_state);
				return;
			}

			if (this.RunsInline)
			{
				operation(user_state);
				return;
			}

			if (SynchronizationContext.Current == this.asyncOperation.SynchronizationContext)
			{
				operation(user_state);
				return;
			}

			using (var locker = new ManualResetEvent(false))
			{
				this.asyncOperation.Post(_ =>
					{
						try
						{
							operation(user_state);
						}
						finally
						{
							locker.Set();
						}
					}, null);
				locker.WaitOne();
			}
		}

		bool HasCapturedContext()
		{
			return this.capturedContext != null;
		}
	}
}
#pragma warning restore 0618
#pragma warning restore 1591
