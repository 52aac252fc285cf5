/*
 * Tracks one item of an upload, download, delete or listing: the action, the file system item with
 * its remote and local paths, and running byte and item counters. The static factories build a
 * ready state. Uploads from a local path wrap a LocalItem, and every other case uses a VirtualItem
 * with no file behind it. TotalBytes is copied from the item's Length at creation. CreateForStream
 * gets a local path from the stream through mkxrc.iggpf, and for a seekable stream with no such
 * path it sets the virtual item's length afterwards. Action, Item, IsInitial and IsEnabled have
 * private setters, so after construction only SetItem and SetEnabled change them.
 */
using Rebex.IO;
using System;
using System.IO;
namespace galnovex
{
    internal class TransferItemState
    {
        public bool IsInitial
        {
            get
            {
                return isInitial;
            }
            private set
            {
                isInitial = value;
            }
        }
        bool isInitial;

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            private set
            {
                isEnabled = value;
            }
        }
        bool isEnabled;


        public TransferAction Action
        {
            get
            {
                return action;
            }
            private set
            {
                action = value;
            }
        }
        TransferAction action;

        public FileSystemItem Item
        {
            get
            {
                return item;
            }
            private set
            {
                item = value;
            }
        }
        FileSystemItem item;

        /// <summary>
        /// Picks the path on the receiving side: RemotePath while uploading and LocalPath for every
        /// other action, including listing and deleting, where LocalPath may be null.
        /// </summary>
        public string TargetPath
        {
            get { return this.IsUploading ? RemotePath : LocalPath; }
        }
        public string LocalPath
        {
            get
            {
                return localPath;
            }
            set
            {
                localPath = value;
            }
        }
        string localPath;
        public string RemotePath
        {
            get
            {
                return remotePath;
            }
            set
            {
                remotePath = value;
            }
        }
        string remotePath;

        public long TotalBytes
        {
            get
            {
                return totalBytes;
            }
            set
            {
                totalBytes = value;
            }
        }
        long totalBytes;
        public long ProcessedBytes
        {
            get
            {
                return processedBytes;
            }
            set
            {
                processedBytes = value;
            }
        }
        long processedBytes;
        public int ItemCount
        {
            get
            {
                return itemCount;
            }
            set
            {
                itemCount = value;
            }
        }
        int itemCount;
        public int ProcessedItemCount
        {
            get
            {
                return processedItemCount;
            }
            set
            {
                processedItemCount = value;
            }
        }
        int processedItemCount;
        public int SkippedItemCount
        {
            get
            {
                return skippedItemCount;
            }
            set
            {
                skippedItemCount = value;
            }
        }
        int skippedItemCount;

        public long Value1
        {
            get
            {
                return value1;
            }
            set
            {
                value1 = value;
            }
        }
        long value1;

        public long Value2
        {
            get
            {
                return value2;
            }
            set
            {
                value2 = value;
            }
        }
        long value2;

        public long Value3
        {
            get
            {
                return value3;
            }
            set
            {
                value3 = value;
            }
        }
        long value3;

        public long Value4
        {
            get
            {
                return value4;
            }
            set
            {
                value4 = value;
            }
        }
        long value4;

        public object Tag
        { 
            get 
            { 
                return tag; 
            }
            set 
            { 
                tag = value; 
            }
        }
        object tag;





        public bool IsUploading
        {
            get { return this.Action == TransferAction.Uploading; }
        }

        public bool IsDownloading
        {
            get { return this.Action == TransferAction.Downloading; }
        }

        public bool IsDeleting
        {
            get { return this.Action == TransferAction.Deleting; }
        }

        public bool IsListing
        {
            get { return this.Action == TransferAction.Listing; }
        }


        /// <summary>
        /// Counters, paths, Item and Tag start at their defaults, zero or null, until a factory or
        /// caller sets them.
        /// </summary>
        public TransferItemState(TransferAction action, bool isInitial, bool isEnabled)
        {
            Action = action;
            IsInitial = isInitial;
            IsEnabled = isEnabled;
        }


        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone shares the same Item and Tag
        /// objects, while counters and paths can then change independently on either copy.
        /// </summary>
        public TransferItemState Clone()
        {
            return (TransferItemState)this.MemberwiseClone();
        }

        /// <summary>
        /// Sets the item and both paths together but leaves TotalBytes alone, so a caller that
        /// replaces the item must also update TotalBytes if it should follow the new length.
        /// </summary>
        public void SetItem(FileSystemItem item, string remotePath, string localPath)
        {
            this.Item = item;
            RemotePath = remotePath;
            LocalPath = localPath;
        }

        public void SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
        }

        /// <summary>
        /// Every state built here counts as one item and starts as initial and enabled. The
        /// separators are used only to cut the name out of remotePath for non-upload actions.
        /// </summary>
        public static TransferItemState Create(TransferAction action, string remotePath, string localPath, char[] separators)
        {
            TransferItemState state = new TransferItemState(action, true, true);
            state.ItemCount = 1;
            if (action == TransferAction.Uploading)
            {
                if (localPath == null)
                {
                    // An upload with no local path gets a virtual file with no path or name and a
                    // length of -1, so TotalBytes starts at -1 unless CreateForStream later sets a
                    // real length.
                    state.SetItem(VirtualItem.CreateFile(null, null, -1), remotePath, localPath);
                }
                else
                {
                    state.SetItem(new LocalItem(localPath), remotePath, localPath);
                }
            }
            else
            {
                // Non-upload actions also start with a virtual file of length -1, named after the
                // last part of the remote path.
                state.SetItem(VirtualItem.CreateFile(remotePath, GetFileName(remotePath, separators), -1), remotePath, localPath);
            }
            state.TotalBytes = state.Item.Length;
            return state;
        }

        public static TransferItemState CreateForStream(TransferAction action, string remotePath, Stream stream, bool ignoreLength, char[] separators)
        {
            if (stream == null)
            {
                return null;
            }
            // A null result here sends Create down the virtual-file branch for uploads.
            string localPath = mkxrc.iggpf(stream);
            TransferItemState state = TransferItemState.Create(action, remotePath, localPath, separators);
            // Length is read only from a stream that can seek, because Stream.Length throws
            // NotSupportedException otherwise. The cast holds because Create always gives an
            // upload with a null localPath a VirtualItem.
            if (action == TransferAction.Uploading && localPath == null && !ignoreLength && stream.CanSeek)
            {
                ((VirtualItem)state.Item).SetLength(stream.Length);
                state.TotalBytes = state.Item.Length;
            }
            return state;
        }

        /// <summary>
        /// Same as CreateListing except that ItemCount is set to 1 rather than left at 0. The
        /// directory item has length 0, so TotalBytes stays 0.
        /// </summary>
        public static TransferItemState CreateCountedListing(string path, char[] separators)
        {
            TransferItemState state = new TransferItemState(TransferAction.Listing, true, true);
            state.SetItem(VirtualItem.CreateDirectory(path, GetFileName(path, separators)), path, null);
            state.ItemCount = 1;
            return state;
        }

        public static TransferItemState CreateListing(string path, char[] separators)
        {
            TransferItemState state = new TransferItemState(TransferAction.Listing, true, true);
            state.SetItem(VirtualItem.CreateDirectory(path, GetFileName(path, separators)), path, null);
            return state;
        }

        /// <summary>
        /// Builds a state with no item, null paths and the default TransferAction. Passing
        /// disabled=true gives IsEnabled false.
        /// </summary>
        public static TransferItemState CreateEmpty(bool disabled)
        {
            return new TransferItemState(default(TransferAction), true, !disabled);
        }
        #region Helpers
        /// <summary>
        /// Returns null for a null path and the whole path when vsbil.nzkht reports a negative
        /// index. Otherwise it returns the text after that index. For "dir/file" with an index of 3
        /// the result is "file", and an index at the last character gives an empty name.
        /// </summary>
        static string GetFileName(string path, char[] separators)
        {
            if (path == null)
            {
                return null;
            }
            int index = vsbil.nzkht(path, separators);
            if (index < 0)
            {
                return path;
            }
            return path.Substring(index + 1);
        }
        #endregion
    }
}
