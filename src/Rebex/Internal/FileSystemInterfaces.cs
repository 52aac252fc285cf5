/*
 * Declares a node-based view of a file system and a lower-level local file system that works on
 * string paths. INode, ILinkNode and INodeResolver describe items reached either as node objects
 * or as jwbro paths. IFileSystemProvider offers nearly every operation in both forms.
 * ILocalFileSystem, IItemEnumerator and INodeStream work on plain path strings and raw byte
 * buffers, and IFileSystemHost exposes one ILocalFileSystem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rebex.IO.FileSystem;

namespace Rebex.Internal
{
	/// <summary>
	/// Children can be reached by enumerating the node itself or through GetChildren, which also
	/// accepts a NodeType filter.
	/// </summary>
	internal interface INode : IEnumerable<INode>, IEnumerable
	{
		IFileSystemProvider FileSystem { get; }

		string Name { get; }

		string FullName { get; }

		string DisplayName { get; }

		jwbro Path { get; }

		NodeType NodeType { get; }

		INode Parent { get; }

		bool IsFile { get; }

		bool IsDirectory { get; }

		bool IsRoot { get; }

		bool IsReadOnly { get; }

		long Length { get; }

		NodeAttributes Attributes { get; }

		NodeTimeInfo TimeInfo { get; }

		bool Exists { get; }

		object Context { get; set; }

		bocsa Capabilities { get; }

		IEnumerable<INode> GetChildren();

		IEnumerable<INode> GetChildren(NodeType nodeType);

		NodeContent GetContent(NodeContentParameters parameters);

		/// <summary>
		/// The changing methods return an INode rather than void. The contract does not say whether
		/// it is the same instance, so callers keep the returned node.
		/// </summary>
		INode Delete();

		INode Create();

		INode Rename(string newName);

		INode CopyTo(INode target);

		INode MoveTo(INode target);

		INode SetContent(NodeContent content);

		INode SetAttributes(NodeAttributes attributes);

		INode SetTimeInfo(NodeTimeInfo timeInfo);

		bool Refresh();

		/// <summary>
		/// ctfso is also the type that INodeResolver.GetCapabilities returns, so a resolver's
		/// capabilities can be passed straight to Clone.
		/// </summary>
		INode Clone(ctfso capabilities);

		bool ContainsMatch(Func<INode, bool> predicate);
	}

	internal interface ILinkNode : INode, IEnumerable<INode>, IEnumerable
	{
		INode Target { get; }

		INode ResolveTarget();

		njkgv GetContext();

		njkgv GetParentContext();
	}

	internal interface INodeResolver
	{
		IEnumerable<INode> ResolveNodes(IEnumerable<jwbro> paths);

		IEnumerable<TNode> ResolveNodes<TNode>(IEnumerable<jwbro> paths) where TNode : class, INode;

		INode ResolveNode(jwbro path);

		TNode ResolveNode<TNode>(jwbro path) where TNode : class, INode;

		bool Exists(jwbro path);

		bool Exists(INode node);

		ctfso GetCapabilities();
	}

	internal interface IFileSystemProvider : atypw, bitld, IDisposable, INodeResolver
	{
		string Name { get; }

		qujqd Options { get; }

		object Tag { get; set; }

		INode CreateDirectory(INode parent, INode child);

		INode CreateDirectory(jwbro parentPath, INode child);

		INode Rename(INode node, string newName);

		INode Rename(jwbro path, string newName);

		/// <summary>
		/// Copy has three overloads and Move has four; only Move accepts a path for both source and
		/// target.
		/// </summary>
		INode Copy(INode source, INode target);

		INode Copy(INode source, jwbro targetPath);

		INode Copy(jwbro sourcePath, INode target);

		INode Move(INode source, INode target);

		INode Move(jwbro sourcePath, jwbro targetPath);

		INode Move(jwbro sourcePath, INode target);

		INode Move(INode source, jwbro targetPath);

		INode Delete(INode node);

		INode Delete(jwbro path);

		NodeContent GetContent(jwbro path, NodeContentParameters parameters);

		NodeContent GetContent(INode node, NodeContentParameters parameters);

		INode SaveContent(jwbro path, NodeContent content);

		INode SaveContent(INode node, NodeContent content);

		INode SetAttributes(INode node, NodeAttributes attributes);

		INode SetAttributes(jwbro path, NodeAttributes attributes);

		long GetLength(INode node);

		long GetLength(jwbro path);

		NodeAttributes GetAttributes(INode node);

		NodeAttributes GetAttributes(jwbro path);

		NodeTimeInfo GetTimeInfo(INode node);

		NodeTimeInfo GetTimeInfo(jwbro path);

		INode SetTimeInfo(INode node, NodeTimeInfo timeInfo);

		INode SetTimeInfo(jwbro path, NodeTimeInfo timeInfo);

		/// <summary>
		/// The NodeType.All default comes from this declaration whenever the call is made through
		/// the interface.
		/// </summary>
		IEnumerable<TNode> GetChildren<TNode>(INode parent, NodeType nodeType = NodeType.All) where TNode : class, INode;

		IEnumerable<TNode> GetChildren<TNode>(jwbro parentPath, NodeType nodeType = NodeType.All) where TNode : class, INode;

		jwbro GetPath(INode node);
	}

	internal interface ILocalFileSystem
	{
		IItemEnumerator FindItems(string path, string mask);

		/// <summary>
		/// NodeAccess.ReadWrite is 3, the same value as Read | Write.
		/// </summary>
		INodeStream OpenFile(string path, NodeOpenMode mode, NodeAccess access);

		void CreateDirectory(string path);

		void DeleteDirectory(string path);

		void DeleteFile(string path);

		kyjlz GetItemInfo(string path);

		void SetItemInfo(string path, kyjlz info);

		void Rename(string sourcePath, string targetPath);

		void Copy(string sourcePath, string targetPath);

		pjoti GetVolumeInfo();
	}

	internal interface IItemEnumerator : cjlyc
	{
		kyjlz GetNext();
	}

	internal interface INodeStream : cjlyc
	{
		int Read(byte[] buffer, int offset, int count);

		void Write(byte[] buffer, int offset, int count);

		/// <summary>
		/// The origin comes before the offset, which is the reverse of Stream.Seek(offset, origin).
		/// </summary>
		long Seek(zmzwo origin, long offset);

		void Flush();
	}

	internal interface IFileSystemHost
	{
		ILocalFileSystem FileSystem { get; }
	}
}
