/*
 * Stands in for a file or directory that has no real file behind it. It holds path, name, length
 * and kind in memory, reports no timestamps and never reports a link.
 */
using Rebex.IO;
using System;

namespace galnovex
{
    internal class VirtualItem : FileSystemItem
    {
        private string path;
        private string name;
        private long length;
        private bool isFile;
        /// <summary>
        /// Private, so instances come only from CreateFile or CreateDirectory, which fix whether
        /// the item is a file.
        /// </summary>
        private VirtualItem(bool isFile, string path, string name, long length)
        {
            this.path = path;
            this.name = name;
            this.length = length;
            this.isFile = isFile;
        }

        public static VirtualItem CreateFile(string path, string name, long length)
        {
            return new VirtualItem(true, path, name, length);
        }


        public static VirtualItem CreateDirectory(string path, string name)
        {
            // Directories always start with length 0.
            return new VirtualItem(false, path, name, 0L);
        }

        /// <summary>
        /// The only change allowed after creation. CreateForStream uses it to replace an upload's
        /// initial -1 length with the stream's length.
        /// </summary>
        public void SetLength(long length)
        {
            this.length = length;
        }

        public override string Name
        {
            get
            {
                return name;
            }
        }

        public override string Path
        {
            get
            {
                return path;
            }
        }

        public override long Length
        {
            get
            {
                return length;
            }
        }

        protected override DateTime? GetLastWriteTime()
        {
            return null;
        }

        protected override DateTime? GetLastAccessTime()
        {
            return null;
        }

        protected override DateTime? GetCreationTime()
        {
            return null;
        }

        public override bool IsFile
        {
            get
            {
                return isFile;
            }
        }

        /// <summary>
        /// Derived from the same flag as IsFile, so exactly one of the two is true.
        /// </summary>
        public override bool IsDirectory
        {
            get
            {
                return !isFile;
            }
        }

        public override bool IsLink
        {
            get
            {
                return false;
            }
        }
    }


}
