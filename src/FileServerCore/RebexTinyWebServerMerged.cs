/*
 * Supports a virtual file system with five kinds of helper. Open-file handles keep their open
 * flags and refuse reads or writes those flags don't allow. Path helpers turn every separator into
 * one, repair bare drive roots and report whether a path ends in a separator or a dot segment.
 * Batch-operation steps are mapped onto Rebex traversal, delete and transfer progress states.
 * Items are wrapped with their own name, path and optional link target, and file-set entries build
 * a chain of visited link paths so that a repeating tail can stop a walk through looping links.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FileServerCore {
    /// <summary>
    /// The flags are set once in the constructor and never change, so CanWrite and the two Ensure
    /// checks always agree; subclasses supply the actual I/O and can call EnsureReadable or
    /// EnsureWritable before touching data.
    /// </summary>
    abstract class FileHandle : HandleObject, IFileHandle {
        readonly FileOpenFlags openFlags;
        protected FileHandle(FileOpenFlags flags) {
            openFlags = flags;
        }
        public void EnsureReadable() {
            CheckReadable(openFlags);
        }
        public void EnsureWritable() {
            CheckWritable(openFlags);
        }
        /// <summary>
        /// Static so a caller holding only flags can run the same check without a handle; any flag
        /// set lacking the Read bit, such as Write alone, throws with status ReadNotPermitted.
        /// </summary>
        public static void CheckReadable(FileOpenFlags flags) {
            if ((flags & FileOpenFlags.Read) == 0) {
                throw new FileSystemStatusException(FileSystemStatus.ReadNotPermitted, "File not open for reading.");
            }
        }
        public static void CheckWritable(FileOpenFlags flags) {
            if ((flags & FileOpenFlags.Write) == 0) {
                throw new FileSystemStatusException(FileSystemStatus.WriteNotPermitted, "File not open for writing.");
            }
        }
        public bool CanWrite {
            get {
                return (openFlags & FileOpenFlags.Write) != 0;
            }
        }
        public abstract int Read(byte[] buffer, int offset, int count);
        public abstract void Write(byte[] buffer, int offset, int count);
        /// <summary>
        /// Always passes true, so the parameterless close asks the subclass to flush before
        /// closing.
        /// </summary>
        public void Close() {
            Close(true);
        }
        public abstract long Seek(SeekMode mode, long position);
        public abstract void SetAttributes(ItemAttributes attributes);
        public abstract void Close(bool flush);
        public abstract void Flush();
    }
    class FileSetPatternList : System.Collections.Generic.List<FileSetPattern> {
        public FileSetPatternList() { }
        /// <summary>
        /// Convenience constructor for the common case of a set built from a single pattern.
        /// </summary>
        public FileSetPatternList(FileSetPattern pattern) {
            this.Add(pattern);
        }
    }
    static class PathHelper {
        /// <summary>
        /// Repeats the replacement until a pass leaves the length unchanged, so runs collapse
        /// fully: replacing "//" with "/" in "a////b" gives "a//b", then "a/b", then stops.
        /// </summary>
        public static string ReplaceAll(string text, string oldValue, string newValue) {
            for (string replaced = text.Replace(oldValue, newValue); replaced.Length != text.Length; text = replaced, replaced = text.Replace(oldValue, newValue)) ;
            return text;
        }
        public static bool StartsWithAny(string text, params char[] chars) {
            // An empty string has no first character, so it yields false instead of indexing out
            // of range.
            if (text.Length == 0) {
                return false;
            }
            return PathHelper.IsCharAt(text, 0, chars);
        }
        public static bool EndsWithAny(string text, params char[] chars) {
            if (text.Length == 0) {
                return false;
            }
            return PathHelper.IsCharAt(text, text.Length - 1, chars);
        }
        /// <summary>
        /// Does no bounds check, so index must be inside the string.
        /// </summary>
        public static bool IsCharAt(string text, int index, params char[] chars) {
            return System.Array.IndexOf<char>(chars, text[index]) >= 0;
        }
        /// <summary>
        /// The first separator is the canonical one; the returned path keeps its separators, while
        /// the dot-segment test works on a copy trimmed of them at both ends.
        /// </summary>
        public static string NormalizePath(string path, char[] separators, bool fixDriveRoot, out bool endsWithSeparator, out bool endsWithDotSegment) {
            char separator = separators[0];
            int index;
            for (index = 1; index < separators.Length; ++index) {
                path = path.Replace(separators[index], separator);
            }
            // A drive letter plus colon is rooted: "C:" alone gets a separator appended, and
            // "C:dir" is split and recombined so a separator follows the colon.
            if (fixDriveRoot && path.Length > 1 && char.IsLetter(path[0]) && path[1] == PathChars.DriveSeparator) {
                if (path.Length == 2) {
                    path = PathFormatter.AppendSeparator(path);
                } else if (path[2] != separator) {
                    path = System.IO.Path.Combine(PathFormatter.AppendSeparator(path.Substring(0, 2)), path.Remove(0, 2));
                }
            }
            // The path must hold at least one character here, since its last character is read
            // directly.
            endsWithSeparator = path[path.Length - 1] == separator;
            string trimmed = path.Trim(separator);
            // Traced with '/': "a/b/.." trims to "a/b/..", which ends with "/..", so true; "/./"
            // trims to ".", so true; "a.." ends with neither "/." nor "/..", so false.
            switch (trimmed.Length) {
            case 0:
                endsWithDotSegment = false;
                break;
            case 1:
                endsWithDotSegment = trimmed[0] == '.';
                break;
            case 2:
                endsWithDotSegment = trimmed.Equals("..", System.StringComparison.Ordinal);
                break;
            default:
                endsWithDotSegment = trimmed.EndsWith(separator + ".", System.StringComparison.Ordinal) || trimmed.EndsWith(separator + "..", System.StringComparison.Ordinal);
                break;
            }
            return path;
        }
        /// <summary>
        /// Runs the normalization without drive repair only for its two flags and discards the
        /// rewritten path.
        /// </summary>
        public static bool EndsWithSeparatorOrDots(string path, char[] separators) {
            bool endsWithSeparator;
            bool endsWithDotSegment;
            PathHelper.NormalizePath(path, separators, false, out endsWithSeparator, out endsWithDotSegment);
            return endsWithSeparator || endsWithDotSegment;
        }
        public static bool HasWildcardInDirectory(string path, char[] separators) {
            int wildcard = path.IndexOfAny(PathChars.Wildcards);
            int lastSeparator = PathText.LastSeparatorIndex(path, separators);
            return wildcard >= 0 && wildcard < lastSeparator;
        }
        /// <summary>
        /// Each converter accepts a different subset of steps: None maps to the target enum's
        /// default value, and any other step not listed, such as FileDeleted here, throws
        /// ArgumentException.
        /// </summary>
        public static Rebex.IO.TraversingState ToTraversingState(BatchOperationStep step) {
            switch (step) {
            case BatchOperationStep.None:  return default(Rebex.IO.TraversingState);
            case BatchOperationStep.HierarchyRetrieving:  return Rebex.IO.TraversingState.HierarchyRetrieving;
            case BatchOperationStep.HierarchyRetrieved:  return Rebex.IO.TraversingState.HierarchyRetrieved;
            case BatchOperationStep.DirectoryRetrieving:  return Rebex.IO.TraversingState.DirectoryRetrieving;
            case BatchOperationStep.DirectoryRetrieved:  return Rebex.IO.TraversingState.DirectoryRetrieved;
            default:  throw new ArgumentException("Invalid BatchOperationStep to convert.", "step");
            }
        }
        /// <summary>
        /// FileProcessing becomes FileDeleting here, whereas the transfer converter maps the same
        /// step to FileTransferring.
        /// </summary>
        public static Rebex.IO.DeleteProgressState ToDeleteProgressState(BatchOperationStep step) {
            switch (step) {
            case BatchOperationStep.None:  return default(Rebex.IO.DeleteProgressState);
            case BatchOperationStep.FileProcessing:  return Rebex.IO.DeleteProgressState.FileDeleting;
            case BatchOperationStep.DirectoryProcessing:  return Rebex.IO.DeleteProgressState.DirectoryProcessing;
            case BatchOperationStep.FileDeleted:  return Rebex.IO.DeleteProgressState.FileDeleted;
            case BatchOperationStep.DirectoryDeleted:  return Rebex.IO.DeleteProgressState.DirectoryDeleted;
            case BatchOperationStep.Completed:  return Rebex.IO.DeleteProgressState.DeleteCompleted;
            default:  throw new ArgumentException("Invalid BatchOperationStep to convert.", "step");
            }
        }
        public static Rebex.IO.TransferProgressState ToTransferProgressState(BatchOperationStep step) {
            switch (step) {
            case BatchOperationStep.None:  return default(Rebex.IO.TransferProgressState);
            case BatchOperationStep.FileProcessing:  return Rebex.IO.TransferProgressState.FileTransferring;
            case BatchOperationStep.FileTransferred:  return Rebex.IO.TransferProgressState.FileTransferred;
            case BatchOperationStep.DirectoryProcessing:  return Rebex.IO.TransferProgressState.DirectoryProcessing;
            case BatchOperationStep.DataBlockProcessed:  return Rebex.IO.TransferProgressState.DataBlockProcessed;
            case BatchOperationStep.Completed:  return Rebex.IO.TransferProgressState.TransferCompleted;
            default:  throw new ArgumentException("Invalid BatchOperationStep to convert.", "step");
            }
        }
    }
    /// <summary>
    /// Wraps another exception and keeps its message; inner must be non-null because its Message is
    /// read in the first constructor.
    /// </summary>
    internal class ForwardedException : System.Exception {
        public ForwardedException(System.Exception inner)
            : this(inner.Message, inner) { }
        public ForwardedException(string message, System.Exception inner)
            : base(message, inner) { }
    }
    /// <summary>
    /// Name and Path come from the wrapper's own fields, so an item can be shown under a different
    /// name or path; size, kind and timestamps are read through to the wrapped item.
    /// </summary>
    class FileSystemItemWrapper : Rebex.IO.FileSystemItem {
        private Rebex.IO.FileSystemItem item;
        private string name;
        private string path;
        private Rebex.IO.FileSystemItem linkTarget;
        /// <summary>
        /// Builds a placeholder for a path with no real item, using the full path as both name and
        /// path; IsMissing is true for it.
        /// </summary>
        public static FileSystemItemWrapper FromPath(string fullPath) {
            return new FileSystemItemWrapper(MissingItem.Create(fullPath, fullPath), fullPath, fullPath);
        }
        public Rebex.IO.FileSystemItem Item {
            get {
                return this.item;
            }
        }
        public bool IsMissing {
            get {
                return this.item is MissingItem;
            }
        }
        public Rebex.IO.FileSystemItem LinkTarget {
            get {
                return this.linkTarget;
            }
            set {
                this.linkTarget = value;
            }
        }
        public override string Name {
            get {
                return this.name;
            }
        }
        public override string Path {
            get {
                return this.path;
            }
        }
        /// <summary>
        /// True when the wrapped item is itself a link or when a resolved target has been assigned
        /// through LinkTarget.
        /// </summary>
        public override bool IsLink {
            get {
                return this.item.IsLink || this.LinkTarget != null;
            }
        }
        public override long Length {
            get {
                return this.item.Length;
            }
        }
        public override bool IsFile {
            get {
                return this.item.IsFile;
            }
        }
        public override bool IsDirectory {
            get {
                return this.item.IsDirectory;
            }
        }
        protected override System.Nullable<System.DateTime> GetLastWriteTime() {
            return this.item.LastWriteTime;
        }
        protected override System.Nullable<System.DateTime> GetLastAccessTime() {
            return this.item.LastAccessTime;
        }
        protected override System.Nullable<System.DateTime> GetCreationTime() {
            return this.item.CreationTime;
        }
        /// <summary>
        /// Takes the local item's Name and its FullPath as the wrapper's name and path.
        /// </summary>
        public FileSystemItemWrapper(Rebex.IO.LocalItem localItem)
            : this(localItem, localItem.Name, localItem.FullPath) { }
        public FileSystemItemWrapper(Rebex.IO.FileSystemItem item, string name, string path) {
            this.item = item;
            this.name = name;
            this.path = path;
        }
        public override string ToString() {
            return this.path;
        }
    }
    /// <summary>
    /// One item met while matching a file set, together with the pattern that led to it, public
    /// flags for its link, inclusion and traversal state, and the chain of link paths followed to
    /// reach it.
    /// </summary>
    class FileSetEntry {
        /// <summary>
        /// AppendLinkMarker writes this same character as a literal to end each hop in the link
        /// chain.
        /// </summary>
        const char LinkMarker = '\uFFFF';
        private FileSetPattern pattern;
        private FileSystemItemWrapper item;
        private string targetPath;
        private string linkChain;
        public bool IsLinkResolved;
        public bool IsIncluded;
        public bool IsTraversed;
        public int PatternIndex;
        public FileSystemItemWrapper Item {
            get {
                return this.item;
            }
        }
        public FileSetPattern Pattern {
            get {
                return this.pattern;
            }
        }
        public string FullPath {
            get {
                return this.item.Path;
            }
        }
        public string TargetPath {
            get {
                return this.targetPath;
            }
            set {
                this.targetPath = value;
            }
        }
        public string LinkChain {
            get {
                return this.linkChain;
            }
        }
        public FileSetEntry(FileSystemItemWrapper item, FileSetPattern pattern, string linkChain) {
            this.item = item;
            this.pattern = pattern;
            this.linkChain = linkChain;
        }
        public bool IsMatch(char[] separators, Rebex.IO.FileSetMatchMode mode) {
            return this.pattern.IsMatch(this.item.Path, separators, mode);
        }
        /// <summary>
        /// The chain starts from the first link's path only when no chain exists yet; later link
        /// items never overwrite it.
        /// </summary>
        public void SetItem(FileSystemItemWrapper newItem) {
            this.item = newItem;
            if (newItem.IsLink && this.linkChain == null) {
                this.linkChain = newItem.Path;
            }
        }
        /// <summary>
        /// Requires a non-null chain; trailing separators are trimmed first, and the marker is
        /// added only if not already last, so repeated calls leave a single marker.
        /// </summary>
        public void AppendLinkMarker(char[] separators) {
            this.linkChain = this.linkChain.TrimEnd(separators);
            if (this.linkChain.Length == 0 || this.linkChain[this.linkChain.Length - 1] != '\uFFFF') {
                this.linkChain += '\uFFFF';
            }
        }
        /// <summary>
        /// Takes the last segment (starting at its separator), finds its previous occurrence, and
        /// checks whether the stretch between them also appeared just before that occurrence. With
        /// '/', "/x/a/b/a/b/a" has last segment "/a", tail "/a/b" and earlier tail "/a/b", so it
        /// reports a cycle.
        /// </summary>
        public bool HasLinkCycle(char[] separators) {
            int lastSeparator = PathText.LastSeparatorIndex(this.linkChain, separators);
            // With no separator, or only one at position 0, there is a single segment and no
            // repeat to compare.
            if (lastSeparator <= 0) {
                return false;
            }
            string lastSegment = this.linkChain.Substring(lastSeparator);
            string head = this.linkChain.Substring(0, lastSeparator);
            int previous = head.LastIndexOf(lastSegment, System.StringComparison.Ordinal);
            // A match at position 0 leaves nothing before it to hold a second repeat, so this also
            // counts as no cycle.
            if (previous <= 0) {
                return false;
            }
            string tail = head.Substring(previous, head.Length - previous);
            string rest = head.Substring(0, previous);
            // Needs a third occurrence; two alone are not treated as a loop.
            int earlier = rest.LastIndexOf(lastSegment, System.StringComparison.Ordinal);
            if (earlier < 0) {
                return false;
            }
            string earlierTail = rest.Substring(earlier, rest.Length - earlier);
            return tail == earlierTail;
        }
        public override string ToString() {
            return this.item.Path;
        }
    }
}
