/*
 * Wraps an inner stream so that reads, writes, seeks, flushes and length changes first check a
 * cancellation token source and refuse to start once it is canceled. Every such call goes through
 * ExecuteFunc or ExecuteAction. These check the token before running the base call. If the base
 * call throws after cancellation was requested, they replace that failure with an exception built
 * by the caller-supplied factory. Cancel can be called from another thread while a call is
 * blocked, and the CanRead, CanSeek and CanWrite properties report false from then on. The base
 * class nnzrm receives the inner stream and the leaveOpen flag.
 */
using System;
using System.Linq;
using System.IO;
using System.Security;
using System.Threading;

namespace galnovex
{
	/// <summary>
	/// <code>CancelableStream</code> is a stream the operations of which can be canceled using a <see cref="System.Threading.CancellationTokenSource"/>.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <code>CancelableStream</code> represents a specialized method for breaking synchronous blocking operations of the inner stream using the cancellation 
	/// token source, which is supplied to the constructor.
	/// </para>
	/// </remarks>
	internal sealed class CancelableStream : nnzrm
	{
		/// <summary>
		/// Builds every exception thrown on cancellation. It receives null when the stream was
		/// already canceled before a call began, and the caught exception when a running call
		/// failed after cancellation was requested.
		/// </summary>
		private readonly Func<Exception, Exception> cancelExceptionFactory;
		/// <summary>
		/// May be shared with the code that owns the stream, so canceling this source from outside
		/// has the same effect as calling Cancel.
		/// </summary>
		private readonly CancellationTokenSource tokenSource;

		/// <summary>
		/// Gets a value indicating whether the token has already been canceled.
		/// </summary>
		public bool IsCanceled { get { return tokenSource.IsCancellationRequested; } }

		/// <summary>
		/// Initializes a new instance of the <code>CancelableStream</code> class.
		/// </summary>
		/// <param name="stream">An inner stream on top of which the <code>CancelableStream</code> stream is set up.</param>
		/// <param name="cancellationTokenSource">A cancellation token source that will be used for canceling synchronous blocking operations.</param>
		/// <param name="createCancelException">A callback which is used to create cancel exceptions.</param>
		public CancelableStream(Stream stream, CancellationTokenSource cancellationTokenSource, Func<Exception, Exception> createCancelException)
			: this(stream, false, cancellationTokenSource, createCancelException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <code>CancelableStream</code> class.
		/// </summary>
		/// <param name="stream">An inner stream on top of which the <code>CancelableStream</code> stream is set up.</param>
		/// <param name="leaveOpen">Indicates whether to close the inner stream upon disposing of the CancelableStream. <code>true</code> to leave the inner stream open; otherwise, <code>false</code>.</param>
		/// <param name="cancellationTokenSource">A cancellation token source that will be used for canceling synchronous blocking operations.</param>
		/// <param name="createCancelException">A callback which is used to create cancel exceptions.</param>
		public CancelableStream(Stream stream, bool leaveOpen, CancellationTokenSource cancellationTokenSource, Func<Exception, Exception> createCancelException)
			: base(stream, leaveOpen)
		{
			// The factory is required because every cancellation path throws whatever it returns;
			// the token source, by contrast, is optional.
			if (createCancelException == null) throw new ArgumentNullException("createCancelException");
			cancelExceptionFactory = createCancelException;
			// With no source supplied, a private one is created so Cancel still works; that source
			// can then be canceled only through this stream.
			tokenSource = cancellationTokenSource ?? new CancellationTokenSource();
		}
		
		/// <summary>
		/// Guard that runs before every wrapped operation and the Position setter. wjjkj is called
		/// first, then the factory is called with null because no inner failure exists at this
		/// point.
		/// </summary>
		private void ThrowIfCanceled()
		{
			wjjkj();
			if (IsCanceled)
			{
				throw cancelExceptionFactory(null);
			}
		}
		
		/// <summary>
		/// Cancel the current operation.
		/// </summary>
		public void Cancel()
		{
			// Only requests cancellation and does not wait for a running call. A call already
			// blocked inside the inner stream is reported as canceled only if it later throws; if
			// it completes normally, its result is still returned.
			wjjkj();
			tokenSource.Cancel();
		}
		
    	/// <summary>
        /// Gets a value indicating whether the stream supports reading.
        /// </summary>
        /// <returns><code>true</code> if the stream supports reading; otherwise, <code>false</code>.</returns>
        public override bool CanRead { get { return base.CanRead && !IsCanceled; } }

    	/// <summary>
        /// Gets a value indicating whether the stream supports seeking.
        /// </summary>
        /// <returns><code>true</code> if the stream supports seeking; otherwise, <code>false</code>.</returns>
        public override bool CanSeek { get { return base.CanSeek && !IsCanceled; } }

    	/// <summary>
        /// Gets a value indicating whether the stream supports writing.
        /// </summary>
        /// <returns><code>true</code> if the stream supports writing; otherwise, <code>false</code>.</returns>
        public override bool CanWrite { get { return base.CanWrite && !IsCanceled; } }

    	/// <summary>
        /// Gets the length of the stream in bytes.
        /// </summary>
        /// <returns>A long value representing the length of the stream in bytes.</returns>
        /// <exception cref="NotSupportedException">A class derived from <code>Stream</code> does not support seeking.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override long Length { get { return base.Length; } }

        /// <summary>
        /// Gets or sets the position within the current stream.
        /// </summary>
        /// <returns>The current position within the stream.</returns>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support seeking.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override long Position
        {
        	// Reading the position is not guarded, so it still works after cancellation, as does
        	// Length.
        	get { return base.Position; }
        	// Setting the position is guarded: after cancellation the setter throws from the
        	// factory and the inner position is left unchanged.
        	set { ThrowIfCanceled(); base.Position = value; }
        }

        /// <summary>
        /// Clears all buffers for this stream and causes any buffered data to be written to the underlying device.
        /// </summary>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        public override void Flush() => ExecuteAction(base.Flush);
        
        /// <summary>
        /// Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
        /// </summary>
        /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count – 1) replaced by the bytes read from the current source.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
        /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
        /// <returns>The number of bytes read.</returns>
        /// <exception cref="ArgumentException"><code>offset</code> and <code>count</code> describe an invalid range in buffer.</exception>
        /// <exception cref="ArgumentNullException"><code>buffer</code> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><code>offset</code> or <code>count</code> is negative.</exception>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support reading.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override int Read(byte[] buffer, int offset, int count) { return ExecuteFunc(() => base.Read(buffer, offset, count)); }

        /// <summary>
        /// Sets the position within the current stream. 
        /// </summary>
        /// <param name="offset">A byte offset relative to the origin parameter.</param>
        /// <param name="origin">A value of type SeekOrigin indicating the reference point used to obtain the new position.</param>
        /// <returns>The new position within the current stream.</returns>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support seeking, such as if the stream is constructed from a pipe or console output.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override long Seek(long offset, SeekOrigin origin) { return ExecuteFunc(() => base.Seek(offset, origin)); }

        /// <summary>
        /// Sets the length of the current stream.
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.</param>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support both writing and seeking.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override void SetLength(long value) => ExecuteAction(() => base.SetLength(value));

        /// <summary>
        /// Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        /// <exception cref="ArgumentException"><code>offset</code> and <code>count</code> describe an invalid range in buffer.</exception>
        /// <exception cref="ArgumentNullException"><code>buffer</code> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><code>offset</code> or count is negative.</exception>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support writing.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override void Write(byte[] buffer, int offset, int count) => ExecuteAction(() => base.Write(buffer, offset, count));

        /// <summary>
        /// Reads a byte from the stream and advances the position within the stream by one byte, or returns -1 if at the end of the stream.
        /// </summary>
        /// <returns>The unsigned byte cast to an Int32, or -1 if at the end of the stream.</returns>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support reading.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override int ReadByte() { return ExecuteFunc(base.ReadByte); }

        /// <summary>
        /// Writes a byte to the current position in the stream and advances the position within the stream by one byte.
        /// </summary>
        /// <param name="value">The byte to write to the stream.</param>
        /// <exception cref="IOException">An I/O error occurs.</exception>
        /// <exception cref="NotSupportedException">The stream does not support writing.</exception>
        /// <exception cref="ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public override void WriteByte(byte value) => ExecuteAction(() => base.WriteByte(value));
        
        /// <summary>
        /// Shared by Read, Seek and ReadByte. Cancellation is checked before the call, so a
        /// canceled stream never touches the inner stream. For example, a Read that fails after
        /// Cancel yields the factory's exception with the read failure passed in, while the same
        /// failure without Cancel surfaces unchanged.
        /// </summary>
        private T ExecuteFunc<T>(Func<T> func)
        {
            ThrowIfCanceled();
            try
            {
                return func();
            }
            catch (Exception ex)
            {
                // Cancellation is checked after the failure, not only before, because the request
                // may arrive while the inner call is blocked.
                if (IsCanceled)
                {
                	// The original failure is handed to the factory so the exception it builds can
                	// refer to it.
                	throw cancelExceptionFactory(ex);
                }
                // A failure with no cancellation request is rethrown unchanged with its original
                // stack trace, so ordinary I/O errors keep their type.
                throw;
            }
        }
        
        /// <summary>
        /// Same pattern as ExecuteFunc for operations that return nothing: Flush, SetLength, Write
        /// and WriteByte.
        /// </summary>
        private void ExecuteAction(Action action)
        {
        	ThrowIfCanceled();
        	try
        	{
        		action();
        	}
        	catch (Exception ex)
        	{
        		if (IsCanceled)
        		{
        			throw cancelExceptionFactory(ex);
        		}
        		throw;
        	}
        }
    }
}
