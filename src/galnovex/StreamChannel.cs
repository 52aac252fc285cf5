using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace galnovex
{
    /// <summary>
    /// Handling data on .NET Stream.
    /// </summary>
    internal class StreamChannel : kgcaa, aqdlw, pksan, IDisposable, kxhcr, dycni
    {
        /// <summary>
        /// The .NET stream to work with.
        /// </summary>
        private Stream stream;

        /// <summary>
        /// The input/output exception handler.
        /// </summary>
        private readonly onfzs<StreamChannel> ioExceptionHandler;

        /// <summary>
        /// Whether the resources have been released. Allows multiple calls of <see cref="DisposeAsync"/>.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Wraps the <paramref name="stream"/> into a <see cref="StreamChannel"/> object.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> object to wrap.</param>
        public StreamChannel(Stream stream)
        {
            // A null stream is rejected here so every later member can use the field without a
            // check until release sets it to null.
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            this.stream = stream;
            this.ioExceptionHandler = new onfzs<StreamChannel>();
            this.disposed = false;
        }

        /// <summary>
        /// Receives the specified number of bytes of data.
        /// </summary>
        /// <param name="data">An <see cref="ArraySegment{T}"/> of type <see cref="byte"/> that is the storage
        /// location received data.</param>
        /// <returns>The number of bytes received.</returns>
        public async Task<int> ReceiveAsync(ArraySegment<byte> data)
        {
            ioExceptionHandler.bnsyi();

            // The read goes straight to the stream, so a return of zero means the stream has no
            // more data, as with a closed socket.
            return await stream.ReadAsync(data.Array, data.Offset, data.Count).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends data to a connected socket.
        /// </summary>
        /// <param name="data">An <see cref="ArraySegment{T}"/> of type <see cref="byte"/> that the contains data to
        /// send.</param>
        /// <returns>The number of bytes sent to the socket.</returns>
        public async Task<int> SendAsync(ArraySegment<byte> data)
        {
            ioExceptionHandler.bnsyi();
            ioExceptionHandler.blgni();

            // Stream.WriteAsync writes the whole segment or throws, so the full count is reported
            // as sent.
            await stream.WriteAsync(data.Array, data.Offset, data.Count).ConfigureAwait(false);
            return data.Count;
        }

        /// <summary>
        /// Shuts down a <see cref="Stream"/> object.
        /// </summary>
        public async Task ShutdownAsync()
        {
            ioExceptionHandler.bnsyi();
            ioExceptionHandler.blgni();

            await ioExceptionHandler.rcghh().ConfigureAwait(false);
        }

        /// <summary>
        /// Permanently disables and closes the <see cref="StreamChannel"/> object.
        /// </summary>
        public async Task DisposeAsync()
        {
            // Every failure during shutdown and release is swallowed inside the helper, so
            // disposing never throws.
            await ShutdownAndReleaseAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Permanently disables and closes the <see cref="StreamChannel"/> object.
        /// </summary>
        public void Dispose()
        {
            // This blocks the calling thread until the asynchronous dispose has finished.
            chceu.krmok(DisposeAsync()).Wait();
        }

        /// <summary>
        /// Disposes the resources from actual object.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release the wrapped stream.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The stream is set to null after disposal so a second call does not dispose it again.
            if (disposing && stream != null)
            {
                stream.Dispose();
                stream = null;
            }
        }

        private async Task ShutdownAndReleaseAsync()
        {
            try
            {
                // Shutdown runs before release so the handler's shutdown work is done while the
                // stream still exists.
                await mmmph.ghioa(ShutdownAsync).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }

            try
            {
                await mmmph.ghioa(ReleaseGuardedAsync).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        private async Task ReleaseAsync()
        {
            // The disposed flag lets repeated dispose calls pass through without failing.
            if (disposed)
                await gxrzd.kpzqg.ConfigureAwait(false);

            Dispose(true);
            disposed = true;
        }

        private Task ReleaseGuardedAsync()
        {
            return ioExceptionHandler.yqayx(ReleaseCoreAsync);
        }

        private async Task ReleaseCoreAsync()
        {
            await ReleaseAsync().ConfigureAwait(false);
        }
    }
}
