/*
 * Declares the contracts for asynchronous channels, TLS negotiation, pending I/O operations,
 * buffer pooling, internal logging, protocol session creation and sequence numbering. There is no
 * behavior here, only the member shapes that implementations must provide. IValueTaskChannel and
 * ITlsChannel both extend IReceiveChannel, which itself extends IDisposable and
 * IAsyncDisposableResource, so every one of these channels offers both Dispose and DisposeAsync.
 * ITlsChannel and ITlsProtocol share NegotiateAsync, CloseAsync and a Completion task. The hrypz
 * session type they yield is the type IProtocolSessionFactory.Resume accepts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Rebex.Net;

namespace Rebex.Internal
{
	internal interface IAsyncDisposableResource
	{
		Task DisposeAsync();
	}

	internal interface IReceiveChannel : muuiv, IDisposable, IAsyncDisposableResource
	{
		Task<int> ReceiveAsync(ArraySegment<byte> data);
	}

	/// <summary>
	/// Implementations provide both the Task-based ReceiveAsync inherited from IReceiveChannel and
	/// ReceiveValueAsync, so the same channel can be read in either style.
	/// </summary>
	internal interface IValueTaskChannel : peamu, iaswf, muuiv, IDisposable, IAsyncDisposableResource, IReceiveChannel
	{
		qgzwx<int> ReceiveValueAsync(ArraySegment<byte> data);

		qgzwx<int> SendValueAsync(ArraySegment<byte> data);
	}

	internal interface ITlsChannel : peamu, iaswf, muuiv, IDisposable, IAsyncDisposableResource, IReceiveChannel, eolez
	{
		int Id { get; }

		peamu InnerChannel { get; }

		Task Completion { get; }

		Task<hrypz> Session { get; }

		Task<mxeiy<TlsVersion>> NegotiateAsync(qumwu parameters);

		Task CloseAsync();
	}

	internal interface ITlsProtocol : IAsyncDisposableResource, IDisposable
	{
		Task Completion { get; }

		Task<hrypz> GetSessionAsync();

		Task<mxeiy<TlsVersion>> NegotiateAsync(qumwu parameters);

		Task SendAsync(mxeiy<dskvt> records, ejirt options);

		Task CloseAsync();
	}

	internal interface IChannelFactory : IAsyncDisposableResource
	{
		/// <summary>
		/// The peamu inner channel and the int id passed here have the same types that ITlsChannel
		/// exposes as InnerChannel and Id.
		/// </summary>
		asala CreateChannel(peamu innerChannel, int id, IInternalLogWriter logger, ktizt options);
	}

	internal interface IPendingIoOperation
	{
		Task<int> Completion { get; }

		vjwcd<byte> Buffer { get; }

		long Position { get; }

		CancellationToken CancellationToken { get; }

		bool IsCompleted { get; }

		int BytesTransferred { get; }

		int Count { get; }

		IoOperationState State { get; }

		TimeSpan Timeout { get; }

		IEnumerable<Exception> Exceptions { get; }

		tmlay<Exception> ExceptionList { get; }

		void SetContinuation(llsdz<Exception, int> continuation);

		void Fail(Exception error);

		void Complete(int result);

		void Cancel();

		void AddException(Exception error);

		bool TryStart();

		int Advance(int count);

		int GetRemaining();

		void Reset();
	}

	internal interface IPendingResult
	{
		Task<int> GetResultAsync();

		string Description { get; }
	}

	internal interface IBufferPool<T>
	{
		aksjx<T> Rent(int size);

		void Return(aksjx<T> buffer);
	}

	internal interface IInternalLogWriter
	{
		LogLevel Level { get; }

		void Write(LogLevel level, string area, string message);

		void Write(LogLevel level, string area, string message, byte[] data, int offset, int count);
	}

	internal interface IProtocolSessionFactory : IDisposable
	{
		iohnw CreateClient(int id, IInternalLogWriter logger);

		iohnw CreateServer(int id, IInternalLogWriter logger);

		iohnw CreateClient(int id, jacxe settings, IInternalLogWriter logger);

		iohnw CreateServer(int id, jacxe settings, IInternalLogWriter logger);

		/// <summary>
		/// The hrypz state has the type that ITlsChannel.Session and ITlsProtocol.GetSessionAsync
		/// yield, so a session taken from either can be passed back here.
		/// </summary>
		iohnw Resume(iohnw session, hrypz state);

		iohnw Resume(iohnw session, hrypz state, jacxe settings);
	}

	internal interface ISequenceNumberSource
	{
		ulong SequenceNumber { get; }
	}

	internal interface ISequenceCounter : fnuwo
	{
		ulong Next();
	}

	internal interface IAvailability
	{
		bool IsAvailable { get; }
	}
}
