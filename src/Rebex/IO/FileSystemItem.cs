using System;

namespace Rebex.IO
{
	/// <summary>
	/// Base of all represented file system items - it works in similar way as the original FileSystemInfo class.
	/// </summary>
	[Serializable]
	internal abstract class FileSystemItem
	{
		/// <summary>
		/// Gets the last time, when the Item was modified.
		/// </summary>
		public DateTime? LastWriteTime => GetLastWriteTime();

		/// <summary>
		/// Gets the last access time.
		/// </summary>
		public DateTime? LastAccessTime => GetLastAccessTime();

		/// <summary>
		/// Gets the creation time of a Item.
		/// </summary>
		public DateTime? CreationTime => GetCreationTime();

		/// <summary>
		/// Gets the length of a file.
		/// </summary>
		public abstract long Length { get; }

		/// <summary>
		/// Returns the file modification time.
		/// </summary>
		protected abstract DateTime? GetLastWriteTime();

		/// <summary>
		/// Returns the file last access time.
		/// </summary>
		protected abstract DateTime? GetLastAccessTime();

		/// <summary>
		/// Returns the file creation time.
		/// </summary>
		protected abstract DateTime? GetCreationTime();

		/// <summary>
		/// Gets a value indicating whether the Item is a file.
		/// </summary>
		public abstract bool IsFile { get; }

		/// <summary>
		/// Gets a value indicating whether the Item is a directory.
		/// </summary>
		public abstract bool IsDirectory { get; }

		/// <summary>
		/// Gets a value indicating whether the Item is a link.
		/// </summary>
		public abstract bool IsLink { get; }


		/// <summary>
		/// Gets the name of the file or directory.
		/// </summary>
		public abstract string Name { get; }


		/// <summary>
		/// Gets the full path of the file or directory.
		/// </summary>
		public abstract string Path { get; }
	}
}
