/*
 * Carries a file system error kind and a numeric code alongside the usual message and inner
 * exception. All constructors chain to the four-argument one; the shorter ones pass code 0, and
 * those without a message take it from rilnk.vriuy for the kind.
 */
namespace galnovex
{
	using System;
	using Rebex.IO;

	/// <summary>
	/// The exception that is thrown when an error occurs on the file system.
	/// </summary>
	internal class FileSystemException : Exception
	{
		internal const string InvalidPathMessage = "Invalid path.";
		internal const string DirectoryNotEmptyMessage = "Directory is not empty.";
		internal const string AccessDeniedMessage = "Access denied.";

		private itybv errorKind;
		private int errorCode;

		/// <summary>
		/// Both setters are private, so kind and code are fixed once the exception is constructed.
		/// </summary>
		public itybv ErrorKind
		{
			get => errorKind;
			private set => errorKind = value;
		}

		public int ErrorCode
		{
			get => errorCode;
			private set => errorCode = value;
		}


		public FileSystemException(itybv kind)
			: this(kind, 0, rilnk.vriuy(kind), null)
		{
		}

		public FileSystemException(itybv kind, Exception innerException)
			: this(kind, 0, rilnk.vriuy(kind), innerException)
		{
		}

		public FileSystemException(itybv kind, string message)
			: this(kind, 0, message, null)
		{
		}

		public FileSystemException(itybv kind, int code, string message, Exception innerException)
			: base(message, innerException)
		{
			ErrorKind = kind;
			ErrorCode = code;
		}
	}
}
