/*
 * Wraps a stream as the content of a file system node, as one of three kinds: read-only, delayed
 * write or immediate write. Read-only content shows callers the stream inside ReadOnlyStream and
 * OwnershipStream wrappers. Delayed-write content gets its stream wrapped for processing when an
 * owner node is assigned, and it can be given only one owner. Instances come only from the factory
 * methods, and ToReadOnly moves stream ownership to a new read-only instance. After Dispose, every
 * accessor throws ObjectDisposedException.
 */
using System;
using System.IO;
using Rebex.Internal;

namespace Rebex.IO.FileSystem
{
	/// <summary>
	/// Represents the file content.
	/// </summary>
	/// <remarks>
	/// The <see cref="NodeContent"/> class provides several factory methods that can 
	/// be used in different situations.
	/// Use one of the methods that create instances to do so.
	/// </remarks>
	internal sealed class NodeContent : IDisposable, IWriteBufferExceptionIndicator
	{
		private const string AlreadyAssociatedErrorMessageFormat = "NodeContent is already associated with different file system node: {0}. " +
																  "Consider use of the NodeContent.CreateDelayedWriteContent " +
																  "method to create unique instance of the NodeContent for the node.";

		/// <summary>
		/// Fixed at construction; it decides the wrapping, the Owner behaviour and whether Dispose
		/// closes the stream.
		/// </summary>
		private readonly NodeContentKind _contentKind;
		/// <summary>
		/// One buffer per instance, exposed both as ContentChange and as
		/// IWriteBufferExceptionIndicator.Changes.
		/// </summary>
		private readonly ChangeBuffer _changeBuffer;
		/// <summary>
		/// Not readonly, because ToReadOnly clears it after handing the stream to the new instance.
		/// </summary>
		private bool _ownsStreamObject;
		private bool _closeExceptionThrown;
		private bool _disposed;
		/// <summary>
		/// The stream that GetStream returns. It may be a wrapper around _rawStream, and for
		/// delayed-write content it is replaced when Owner is set.
		/// </summary>
		private Stream _contentStream;
		private FileSystemItemBase _owner;
		/// <summary>
		/// The stream passed to the constructor, unwrapped, kept for RawStream whatever wrapping
		/// _contentStream gets.
		/// </summary>
		private readonly Stream _rawStream;

        /// <summary>
		/// Initializes an instance of the NodeContent class.
		/// </summary>
		/// <param name="stream">The underlying stream.</param>
		/// <param name="contentKind">The kind of the content.</param>
		/// <param name="ownsStreamObject">Indicates whether the underlying stream will be disposed along with this instance.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> == null</exception>
		private NodeContent(Stream stream, NodeContentKind contentKind, bool ownsStreamObject = true)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			// Only read-only content is wrapped, with the ownership flag passed to the inner
			// OwnershipStream. The other kinds expose the given stream as is.
			_contentStream = contentKind == NodeContentKind.ReadOnlyContent ? new ReadOnlyStream(new OwnershipStream(stream, ownsStreamObject), true) : stream;
			_rawStream = stream;

			_contentKind = contentKind;
			_disposed = false;
			_changeBuffer = new ChangeBuffer();

			_ownsStreamObject = ownsStreamObject;
		}

		#region Additional public NodeContent.* properties

		internal FileSystemItemBase Owner
		{
			get
			{
				ThrowIfDisposed();
				return _owner;
			}
			set
			{
				ThrowIfDisposed();
				// Owner can be assigned only once, and a second assignment throws even for the
				// same node; AssociateWithNodeIfPossible checks for that case first.
				if (_owner != null)
					throw new InvalidOperationException(StringExtension.Format(AlreadyAssociatedErrorMessageFormat, _owner.Path.GetPathString()));

				_owner = value;
				// The wrap happens only here, so a delayed-write instance without an owner exposes
				// the unwrapped stream.
				if (IsDelayedWriteContent)
					_contentStream = StreamProcessing.WrapWritableStreamWithProcessing(_contentStream, _owner, this);
			}
		}

		internal Stream RawStream
		{
			get
			{
				ThrowIfDisposed();
				return _rawStream;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				ThrowIfDisposed();
				return _contentKind == NodeContentKind.ReadOnlyContent;
			}
		}

		internal ChangeBuffer ContentChange
		{
			get
			{
				ThrowIfDisposed();
				return _changeBuffer;
			}
		}

		public bool IsDelayedWriteContent
		{
			get
			{
				ThrowIfDisposed();
				return _contentKind == NodeContentKind.DelayedWriteContent;
			}
		}

		public bool IsImmediateWriteContent
		{
			get
			{
				ThrowIfDisposed();
				return _contentKind == NodeContentKind.ImmediateWriteContent;
			}
		}

		public bool WasStreamClosedForcefully
		{
			get
			{
				ThrowIfDisposed();
				return _closeExceptionThrown;
			}
		}

		/// <summary>
		/// Gets the length of the content in bytes.
		/// </summary>
		/// <value>The length of the stream in bytes.</value>
		public long Length
		{
			get
			{
				ThrowIfDisposed();
				// Reports the length of the exposed stream, which may be a wrapper.
				return GetStream().Length;
			}
		}

		/// <summary>
		/// Stores whether a forced close threw; WasStreamClosedForcefully reports the value.
		/// </summary>
		internal void IndicateForcefulCloseException(bool hasBeenThrown)
		{
			ThrowIfDisposed();
			_closeExceptionThrown = hasBeenThrown;
		}

		#endregion	Additional public NodeContent.* properties


		#region	Public methods

		public void Dispose()
		{
			// A second call is a no-op. The flag is set only after DisposeInternal, so if the
			// stream's Dispose throws, the instance is not marked disposed.
			if (_disposed)
				return;

			DisposeInternal(true);
			_disposed = true;
		}

		#endregion	Public methods

		#region	Explicit interfaces

		IChangeBuffer IWriteBufferExceptionIndicator.Changes
		{
			get
			{
				ThrowIfDisposed();
				return ContentChange;
			}
		}

		#endregion	Explicit interfaces

		internal bool OwnsStreamObject
		{
			get
			{
				ThrowIfDisposed();
				return _ownsStreamObject;
			}
		}

		#region	Public methods

		/// <summary>
		/// Wraps a Stream object to the new read-only <see cref="NodeContent"/> class instance.
		/// </summary>
		internal static NodeContent CreateReadOnlyContent(Stream stream, bool ownsStreamObject)
		{
			return new NodeContent(stream, NodeContentKind.ReadOnlyContent, ownsStreamObject);
		}

		/// <summary>
		/// Wraps a Stream object to the new <see cref="NodeContent"/> class instance,
		/// </summary>
		/// <param name="stream">Base <see cref="Stream"/> object.</param>
		/// <returns>A new instance of the <see cref="NodeContent"/> class.</returns>
		public static NodeContent CreateReadOnlyContent(Stream stream)
		{
			return new NodeContent(stream, NodeContentKind.ReadOnlyContent);
		}

		/// <summary>
		/// Wraps a Stream object to the new <see cref="NodeContent"/> class instance,
		/// </summary>
		/// <param name="stream">Base <see cref="Stream"/> object.</param>
		/// <returns>A new instance of the <see cref="NodeContent"/> class.</returns>
		public static NodeContent CreateDelayedWriteContent(Stream stream)
		{
			return new NodeContent(stream, NodeContentKind.DelayedWriteContent);
		}

		/// <summary>
		/// Creates an empty immediate write <see cref="NodeContent"/> class instance.
		/// </summary>
		/// <returns>A new instance of the <see cref="NodeContent"/> class.</returns>
		internal static NodeContent CreateEmptyDirectoryImmediateWriteContent()
		{
			// Backed by NullStream, so the content has no data.
			return new NodeContent(new NullStream(), NodeContentKind.ImmediateWriteContent);
		}

		/// <summary>
		/// Wraps a Stream object to the new <see cref="NodeContent"/> class instance,
		/// </summary>
		/// <param name="stream">Base <see cref="Stream"/> object.</param>
		/// <param name="node">Reference to owning node.</param>
		/// <param name="ownsStreamObject">The value indicating whether the stream is disposed along with the content.</param>
		/// <returns>A new instance of the <see cref="NodeContent"/> class.</returns>
		internal static NodeContent CreateDelayedWriteContent(Stream stream, FileSystemItemBase node, bool ownsStreamObject = true)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// Owner is set in the initializer, so the stream is already wrapped for the node when
			// the instance is returned.
			return new NodeContent(stream, NodeContentKind.DelayedWriteContent, ownsStreamObject) { Owner = node };
		}

		/// <summary>
		/// Wraps a Stream object to the new <see cref="NodeContent"/> class instance,
		/// </summary>
		/// <param name="stream">Base <see cref="Stream"/> object.</param>
		/// <returns>A new instance of the <see cref="NodeContent"/> class.</returns>
		public static NodeContent CreateImmediateWriteContent(Stream stream)
		{
			return new NodeContent(stream, NodeContentKind.ImmediateWriteContent);
		}

		/// <summary>
		/// Wraps asociated delay write stream in read only wrapper, if it's not readonly already
		/// </summary>
		/// <returns>This instance of the <see cref="NodeContent"/> class.</returns>
		internal NodeContent ToReadOnly()
		{
			ThrowIfDisposed();
			// Read-only content is returned as the same instance, without a new wrapper.
			if (IsReadOnly)
				return this;

			// The new instance wraps the currently exposed stream, including any delayed-write
			// wrapper, and takes over this instance's ownership flag. Clearing the flag here means
			// the two instances do not both claim the stream.
			var content = CreateReadOnlyContent(GetStream(), _ownsStreamObject);
			_ownsStreamObject = false;
			return content;
		}

		#endregion	Public methods

		internal bool AssociateWithNodeIfPossible(FileSystemItemBase item)
		{
			// Only delayed-write content can have an owner; the other kinds return false and stay
			// without one.
			if (!IsDelayedWriteContent)
				return false;

			// The same node returns true without touching Owner, which would throw on a second
			// assignment.
			if (ReferenceEquals(item, _owner))
				return true;

			Owner = item;
			return true;
		}

		#region	Public methods

		/// <summary>
		/// Gets the underlying stream object.
		/// </summary>
		/// <returns>The <see cref="T:System.IO.Stream"/> underlying this content.</returns>
		public Stream GetStream()
		{
			ThrowIfDisposed();
			return _contentStream;
		}

		#endregion	Public methods

		#region	Internal methods

		private void DisposeInternal(bool disposing)
		{
			if (disposing && _contentStream != null)
			{
				// The stream is disposed only when this instance owns it; ToReadOnly clears the
				// flag after handing the stream over.
				if (_ownsStreamObject)
				{
					_contentStream.Dispose();
				}
			}
		}

		private void ThrowIfDisposed()
		{
			if (_disposed)
				throw new ObjectDisposedException(GetType().FullName);
		}

		#endregion	Internal methods

		#region	Local types

		/// <summary>
		/// The values are distinct bits, but the code only ever compares them with ==.
		/// </summary>
		private enum NodeContentKind
		{
			ReadOnlyContent = 0x1,
			DelayedWriteContent = 0x2,
			ImmediateWriteContent = 0x4,
		}

		#endregion	Local types
	}
}
