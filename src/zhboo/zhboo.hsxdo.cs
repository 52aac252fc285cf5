/*
 * Resolves sncjv paths to file system nodes, one at a time or in bulk, with generic overloads
 * limited to class types that implement IFileSystemNode. It also checks whether a path exists,
 * whether a node is contained, and creates kfbpl contexts.
 */
namespace zhboo
{
    internal interface INodeResolver
    {
        System.Collections.Generic.IEnumerable<IFileSystemNode> GetNodes(System.Collections.Generic.IEnumerable<sncjv> paths);
        System.Collections.Generic.IEnumerable<TNode> GetNodes<TNode>(System.Collections.Generic.IEnumerable<sncjv> paths) where TNode : class, IFileSystemNode;
        IFileSystemNode GetNode(sncjv path);
        TNode GetNode<TNode>(sncjv path) where TNode : class, IFileSystemNode;
        bool Exists(sncjv path);
        bool Contains(IFileSystemNode node);
        kfbpl CreateContext();
    }
}
