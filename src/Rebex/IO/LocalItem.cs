/*
 * A file or directory on the local disk, read through FileInfo or DirectoryInfo: name, full path,
 * length (-1 for a file that does not exist, 0 for a directory), kind, link flag and the three
 * timestamps, which are missing when the item does not exist.
 */
using System;
using System.IO;

namespace Rebex.IO
{
	internal class LocalItem : FileSystemItem
	{
		private readonly FileSystemInfo info;

		public LocalItem(string path)
		{
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			if (Directory.Exists(path))
				info = new DirectoryInfo(path);
			else
				info = new FileInfo(path);
		}

		public override string Name
		{
			get { return info.Name; }
		}

		public override string Path
		{
			get { return info.FullName; }
		}

		public override long Length
		{
			get
			{
				FileInfo file = info as FileInfo;
				if (file == null)
					return 0L;
				return file.Exists ? file.Length : -1L;
			}
		}

		protected override DateTime? GetLastWriteTime()
		{
			return info.Exists ? info.LastWriteTime : (DateTime?)null;
		}

		protected override DateTime? GetLastAccessTime()
		{
			return info.Exists ? info.LastAccessTime : (DateTime?)null;
		}

		protected override DateTime? GetCreationTime()
		{
			return info.Exists ? info.CreationTime : (DateTime?)null;
		}

		public override bool IsFile
		{
			get { return info is FileInfo; }
		}

		public override bool IsDirectory
		{
			get { return info is DirectoryInfo; }
		}

		public override bool IsLink
		{
			get { return info.Exists && info.LinkTarget != null; }
		}
	}
}
