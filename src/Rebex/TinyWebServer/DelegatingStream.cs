/*
 * An abstract stream base that reduces disposal to a single ReleaseManagedResources hook. Dispose(true) calls
 * ReleaseManagedResources only when xwqpj on the yymrw field returns true, and base.Dispose runs on every call
 * either way. The finalizer path, where disposing is false, never reaches ReleaseManagedResources. Derived
 * classes put their cleanup in ReleaseManagedResources instead of overriding Dispose.
 */
namespace Rebex.TinyWebServer
{
    using System.IO;
    using galnovex;

    /// <summary>
    /// A <see cref="Stream"/> base class that runs its own cleanup only once on disposal.
    /// </summary>
    internal abstract class DelegatingStream : Stream, System.IDisposable
    {
        #region " Class implementation "

        /// <summary>
        /// The flag which is used to ensure that we only dispose the stream once.
        /// </summary>
        private readonly yymrw disposeFlag = new yymrw();

        #endregion

        #region " Constructors "

        /// <summary>
        /// Creates a new instance of the <see cref="DelegatingStream"/>
        /// class.
        /// </summary>
        protected DelegatingStream()
        {
        }

        #endregion

        #region " Overridden methods "

        /// <summary>
        /// Releases the unmanaged resources used by the
        /// <see cref="DelegatingStream"/>
        /// and optionally releases the
        /// managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both
        /// managed and unmanaged resources; <b>false</b> to release
        /// only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // ReleaseManagedResources runs before base.Dispose, so derived cleanup happens while the base stream
            // has not yet been disposed.
            if (disposing && this.disposeFlag.xwqpj())
                this.ReleaseManagedResources();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called once when the stream is disposed.
        /// </summary>
        /// <remarks>
        /// The default implementation of this method does nothing at all, so derived classes should
        /// override this method if they have to do some special finalization.
        /// </remarks>
        protected virtual void ReleaseManagedResources()
        {
        }

        #endregion

        #region " Stream implementation "

        /// <summary>
        /// Closes the stream and releases any resources associated with the stream.
        /// </summary>
        public void Close()
        {
            // This method hides Stream.Close instead of overriding it; calls through a Stream
            // reference go straight to Stream.Close, and both paths end in Dispose(true).
            base.Close();
        }

        #endregion
    }
}
