/*
 * Describes a node in a file system tree. It exposes identity (names, path, node type), status
 * (attributes, times, length, existence), its parent and children, and its content. The mutating
 * operations, such as Rename, CopyTo, MoveTo and the Set methods, return an IFileSystemNode
 * instead of void, and the node itself enumerates as a sequence of nodes.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex.IO.FileSystem;

    #endregion

    internal interface IFileSystemNode : System.Collections.Generic.IEnumerable<IFileSystemNode>, System.Collections.IEnumerable
    {
        stmpp FileSystem { get; }

        string Name { get; }

        string FullName { get; }

        string DisplayName { get; }

        sncjv Path { get; }

        Rebex.IO.FileSystem.NodeType NodeType { get; }

        IFileSystemNode Parent { get; }

        bool IsFile { get; }

        bool IsDirectory { get; }

        bool IsRootDirectory { get; }

        bool IsHidden { get; }

        long Length { get; }

        Rebex.IO.FileSystem.NodeAttributes Attributes { get; }

        Rebex.IO.FileSystem.NodeTimeInfo TimeInfo { get; }

        bool Exists { get; }

        /// <summary>
        /// Tag is the only settable member; it holds any object a caller attaches.
        /// </summary>
        object Tag { get; set; }

        rnxnt Context { get; }

        System.Collections.Generic.IEnumerable<IFileSystemNode> GetChildren();

        System.Collections.Generic.IEnumerable<IFileSystemNode> GetChildren(Rebex.IO.FileSystem.NodeType nodeType);

        Rebex.IO.FileSystem.NodeContent GetContent(Rebex.IO.FileSystem.NodeContentParameters parameters);

        IFileSystemNode Copy();

        IFileSystemNode Refresh();

        IFileSystemNode Rename(string newName);

        IFileSystemNode CopyTo(IFileSystemNode target);

        IFileSystemNode MoveTo(IFileSystemNode target);

        IFileSystemNode SetContent(Rebex.IO.FileSystem.NodeContent content);

        IFileSystemNode SetAttributes(Rebex.IO.FileSystem.NodeAttributes attributes);

        IFileSystemNode SetTimeInfo(Rebex.IO.FileSystem.NodeTimeInfo timeInfo);

        bool Delete();

        /// <summary>
        /// WithContext takes a kfbpl, while the Context property returns an rnxnt.
        /// </summary>
        IFileSystemNode WithContext(kfbpl context);

        bool HasChild(System.Func<IFileSystemNode, bool> predicate);
    }
}
