using System;
using System.Runtime.Serialization;

namespace Rebex.IO.FileSystem
{
	/// <summary>
	/// The exception that is thrown when there is an error in a path for the
	/// <see cref="NodePath"/> class or one of its methods.
	/// </summary>
    [Serializable]
	internal class NodePathException : FileSystemException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NodePathException"/> exception class.
		/// </summary>
		public NodePathException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePathException"/> exception class.
		/// </summary>
		/// <param name="message">The description of the exception.</param>
		public NodePathException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePathException"/> exception class.
		/// </summary>
		/// <param name="message">The description of the exception.</param>
		/// <param name="innerException">The exception that caused this exception.</param>
		public NodePathException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePathException"/> exception class.
		/// </summary>
		/// <param name="info">Serialization information about the exception.</param>
		/// <param name="context">Streaming context.</param>
		protected NodePathException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
