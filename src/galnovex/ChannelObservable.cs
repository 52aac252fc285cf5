/*
 * Wraps a listener built from the server settings and hands each accepted socket to a single
 * observer. Start, stop and dispose go through a shared state holder, which passes the current
 * state and a setter to the matching core method. Sockets accepted while no one is subscribed are
 * shut down and closed, and disposal completes the observer.
 */
using Rebex;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal class ChannelObservable : dqnaw, IObservable<Socket>, IDisposable
	{
		private enum State
		{
			Idle = 0,
			Listening = 1,
			Disposed = 2
		}

		private readonly lmqyb listener;

		private IObserver<Socket> observer;

		/// <summary>
		/// Starts Idle, and the core methods change it only through the setter they receive.
		/// </summary>
		private readonly wojqu<State> state = new wojqu<State>(State.Idle);

		public ChannelObservable(ServerSettings settings)
		{
			listener = new lmqyb(settings.ClientListeningEndPoint, null, this)
			{
				bxlcr = settings.ReceiveBufferSize,
				urzmx = settings.SendBufferSize,
				zswey = settings.NoDelay
			};
		}

		public void Dispose()
		{
			DisposeAsync().Wait();
		}

		public Task DisposeAsync()
		{
			return state.zvhof(DisposeCore);
		}

		public Task<EndPoint> StartAsync()
		{
			return state.fxjdn(StartCore);
		}

		public Task StopAsync()
		{
			return state.zvhof(StopCore);
		}

		public IDisposable Subscribe(IObserver<Socket> observer)
		{
			// Stores the observer atomically, and only if none is set yet, so a second subscriber
			// gets an exception.
			if (Interlocked.CompareExchange(ref this.observer, observer, null) != null)
			{
				throw new InvalidOperationException("Only one observer is supported.");
			}
			return new flget(Unsubscribe);
		}

		private ObjectDisposedException CreateDisposedException()
		{
			return new ObjectDisposedException("ChannelObservable");
		}

		void dqnaw.iwvro(LogLevel level, string message, Exception error)
		{
			// A compare-exchange with null on both sides reads the field atomically without
			// changing it.
			IObserver<Socket> current = Interlocked.CompareExchange(ref observer, null, null);
			if (current != null && error != null)
			{
				current.OnError(error);
			}
		}

		void dqnaw.fqlbe(Socket socket)
		{
			IObserver<Socket> current = Interlocked.CompareExchange(ref observer, null, null);
			if (current == null)
			{
				try
				{
					// No one takes ownership of this socket, so it is closed here and any failure
					// is ignored.
					socket.Shutdown(SocketShutdown.Both);
				}
				catch
				{
				}
				finally
				{
					socket.Close();
				}
				return;
			}
			current.OnNext(socket);
		}

		private Task DisposeCore(State current, wojqu<State>.jvwec setState)
		{
			// The listener is stopped only while listening with rnxco set, and a second dispose
			// skips disposing the listener.
			if (current == State.Listening && listener.rnxco)
			{
				listener.jktxq();
			}
			if (current != State.Disposed)
			{
				listener.Dispose();
			}
			setState(State.Disposed);
			// Exchange takes and clears the observer in one step, so OnCompleted reaches it at
			// most once.
			IObserver<Socket> previous = Interlocked.Exchange(ref observer, null);
			if (previous != null)
			{
				previous.OnCompleted();
			}
			return gxrzd.kpzqg;
		}

		private Task<EndPoint> StartCore(State current, wojqu<State>.jvwec setState)
		{
			switch (current)
			{
			case State.Disposed:
				throw CreateDisposedException();
			case State.Listening:
				// Starting while already listening returns the current oyzfi instead of
				// restarting.
				return gxrzd.soidp(listener.oyzfi);
			case State.Idle:
				listener.wawvh();
				setState(State.Listening);
				return gxrzd.soidp(listener.oyzfi);
			default:
				throw new NotSupportedException();
			}
		}

		private Task StopCore(State current, wojqu<State>.jvwec setState)
		{
			switch (current)
			{
			case State.Listening:
				listener.jktxq();
				setState(State.Idle);
				return gxrzd.kpzqg;
			case State.Idle:
			case State.Disposed:
				return gxrzd.kpzqg;
			default:
				throw new NotSupportedException();
			}
		}

		private void Unsubscribe()
		{
			observer = null;
		}
	}
}
