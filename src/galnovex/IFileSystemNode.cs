/*
 * Describes a node in a file system view: its name and paths, type and existence flags, length,
 * attributes and time info, plus operations to list children, read and write content, and delete,
 * rename, copy or move the node. Each modifying operation returns an IFileSystemNode rather than
 * void, so its result can be passed straight into further calls.
 */
namespace galnovex
{
    using System.Collections.Generic;

    using Rebex.IO.FileSystem;

    /// <summary>
    /// The node itself can be enumerated as a sequence of nodes, in addition to the explicit
    /// child-listing methods.
    /// </summary>
    interface IFileSystemNode : IEnumerable<IFileSystemNode>
    {
        fohbx FileSystem { get; }
        string Name { get; }
        string FullPath { get; }
        string Extension { get; }
        yocrm Path { get; }
        NodeType NodeType { get; }
        IFileSystemNode Parent { get; }
        bool IsFile { get; }
        bool IsDirectory { get; }
        bool IsRootDirectory { get; }
        bool Exists { get; }
        long Length { get; }
        NodeAttributes Attributes { get; }
        NodeTimeInfo TimeInfo { get; }
        bool IsViewRoot { get; }
        /// <summary>
        /// Context is the only settable property, and any object can be attached to it.
        /// </summary>
        object Context { get; set; }
        tmfbn Capabilities { get; }
        IEnumerable<IFileSystemNode> GetChildren();
        IEnumerable<IFileSystemNode> GetChildrenOfType(NodeType childType);
        NodeContent GetContent(NodeContentParameters parameters);
        IFileSystemNode Delete();
        IFileSystemNode Refresh();
        IFileSystemNode Rename(string name);
        IFileSystemNode CopyTo(IFileSystemNode destination);
        IFileSystemNode MoveTo(IFileSystemNode destination);
        IFileSystemNode SetContent(NodeContent content);
        IFileSystemNode SetAttributes(NodeAttributes attributes);
        IFileSystemNode SetTimeInfo(NodeTimeInfo timeInfo);
        bool CheckExists();

        IFileSystemNode WithTag(kaidl tag);

        bool MatchesAny(System.Func<IFileSystemNode, bool> predicate);
    }
}
