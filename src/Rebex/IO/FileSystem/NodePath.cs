/*
 * An immutable path value built on AbsoluteNodePath. The string constructor validates and prepares
 * the input through NodePathHelper, while the other operations delegate to the absolute path and
 * wrap the result in a new NodePath. The part list of the absolute path has one extra leading
 * entry, which every public index and count skips with an offset of one. Equals, GetHashCode, the
 * comparer and StartsWith use a comparison string that is computed once, cached, and compared as
 * ordinal text with case ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rebex.Internal;

namespace Rebex.IO.FileSystem
{
	/// <summary>
	/// Represents a path of a file system node.
	/// </summary>
	internal sealed class NodePath : IEnumerable<string>, IEquatable<NodePath>
	{
		#region Private constants, structure, common fields

		/// <summary>
		/// The offset that drops the leading absolute-path part. If the absolute parts are [root,
		/// "a", "b"], PathParts yields "a" and "b", and this[0] is "a".
		/// </summary>
		private const int RootNodeIndex = 1;

		/// <summary>
		/// The same one-part offset, applied to GetSubPath indices.
		/// </summary>
		private const int RootNodeAfterSeparatorIndex = 1;
		/// <summary>
		/// Passed unchanged to AbsoluteNodePath.Create for every path built from a string.
		/// </summary>
		private const string PathCreationKey = "placeholder";
		/// <summary>
		/// The cached comparison form used by RawStringPath; null means it has not been computed
		/// yet.
		/// </summary>
		private string _stringPath;
		/// <summary>
		/// Written only by the constructors and the private AbsolutePath setter.
		/// </summary>
		private AbsoluteNodePath _absolutePath;
		#endregion	Private constants, structure, common fields

		#region Constructors

		/// <summary>
		/// Initializes an instance of the NodePath class.
		/// </summary>
		/// <param name="stringPath">String representation of the path.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="stringPath"/> == null.
		/// </exception>
		/// <exception cref="NodePathException">
		/// <paramref name="stringPath"/> is invalid path.
		/// </exception>
		public NodePath(string stringPath)
		{
			if (stringPath == null)
				throw new ArgumentNullException("stringPath");

			// The empty string skips validation, uses the shared empty absolute path and fills the
			// comparison cache directly.
			if (stringPath.Equals(string.Empty))
			{
				_absolutePath = AbsoluteNodePath.Empty;
				_stringPath = string.Empty;
				return;
			}

			// Left null so that RawStringPath computes the comparison form on first use.
			_stringPath = null;
			CreateFromString(stringPath);
		}

		/// <summary>
		/// Does not fill _stringPath, so the comparison form is computed lazily on first use.
		/// </summary>
		internal NodePath(AbsoluteNodePath absolutePath)
		{
			if (absolutePath == null)
				throw new ArgumentNullException("absolutePath");

			_absolutePath = absolutePath;
		}

		#endregion	Constructors

		#region Public properties, operators, constants, and enums

		/// <summary>
		/// The directory separator character.
		/// </summary>
		public const char DirectorySeparator = '/';

		/// <summary>
		/// The name of the root directory.
		/// </summary>
		public const string RootDirectoryName = "/";

		/// <summary>
		/// Represents empty, unspecified path.
		/// </summary>
		public static readonly NodePath Empty = new NodePath(string.Empty);

		/// <summary>
		/// Uses the same comparison string and case rule as Equals and GetHashCode, so dictionary
		/// lookups agree with ==.
		/// </summary>
		private static readonly IEqualityComparer<NodePath> DefaultComparer = new NodePathEqualityComparer();

		/// <summary>
		/// Gets the file name of this <see cref="NodePath"/>.
		/// </summary>
		/// <value>
		/// The File name of the file. 
		/// </value>
		/// <remarks>
		/// If the <see cref="NodePath"/> is <see cref="NodePath.IsRootPath"/>
		/// the <see cref="FileName"/> is empty string.
		/// </remarks>
		public string FileName
		{
			get
			{
				// The root gives an empty name without asking the absolute path for one.
				if (_absolutePath.IsRootDirectory)
					return string.Empty;

			return _absolutePath.FileName;
			}
		}

		/// <summary>
		/// Returns the file name of the path without extension.
		/// </summary>
		public string FileNameWithoutExtension
		{
			get
			{
				if (_absolutePath.IsRootDirectory)
					return string.Empty;

				return _absolutePath.FileNameWithoutExtension;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the path has an extension.
		/// </summary>
		public bool HasExtension
		{
			get { return _absolutePath.HasExtension; }
		}

		/// <summary>
		/// Returns IEnumerable&lt;string&gt; which represents each node in path string.
		/// </summary>
		public IEnumerable<string> PathParts
		{
			get
			{
				// An empty path yields no parts instead of calling SubCollection on an empty part
				// list.
				return !_absolutePath.IsEmpty
					? CollectionExtension.SubCollection(_absolutePath.GetPathParts(), RootNodeIndex)
					: Enumerable.Empty<string>();
			}
		}

		/// <summary>
		/// Gets object containing parent path.
		/// </summary>
		public NodePath ParentPath
		{
			// Returns whatever parent the absolute path gives, with no check for root or empty
			// here. The internal constructor throws if that parent is null.
			get { return new NodePath(_absolutePath.ParentPath); }
		}

		/// <summary>
		/// Gets string containing the extension of the path.
		/// </summary>
		public string Extension
		{
			get { return _absolutePath.Extension; }
		}

		/// <summary>
		/// Returns true if path has no specified content.
		/// </summary>
		public bool IsEmpty
		{
			get { return _absolutePath.IsEmpty; }
		}

		/// <summary>
		/// Gets the path value in directory-like string format.
		/// </summary>
		/// <value>
		/// String representation of the path.
		/// </value>
		public string StringPath
		{
			// This is the absolute path's own string, not the comparison form, and ToString and
			// the string conversion return it.
			get { return _absolutePath.StringPath; }
		}

		/// <summary>
		///	Indicates whether the path is the root directory path. 
		/// </summary>
		public bool IsRootPath
		{
			get { return _absolutePath.IsRootDirectory; }
		}

		/// <summary>
		/// Gets a particular path part from the path.
		/// </summary>
		/// <value>The string representation of the path part at the specified index.</value>
		public string this[int index]
		{
			// There is no bounds check here. For example, index 0 reads absolute index 1, and an
			// index past the end fails in the underlying list.
			get { return _absolutePath.GetPathParts()[index + 1]; }
		}

		/// <summary>
		/// Returns comparer which can be used for <see cref="NodePath"/> comparisons
		/// for example this <see cref="IEqualityComparer{NodePath}"/> can be used in 
		/// dictionaries.
		/// </summary>
		/// <see cref="IEqualityComparer{T}"/>.
		public static IEqualityComparer<NodePath> Comparer { get { return DefaultComparer; } }

		#endregion	Public properties, operators, constants, and enums

		#region Public methods

		/// <summary>
		/// Gets the invalid file name characters.
		/// </summary>
		public static char[] GetInvalidFileNameChars()
		{
			// Builds a new array on every call, so a caller can modify it without changing
			// NodePathHelper's set.
			return NodePathHelper.InvalidFileNameChars.Select(c => c).ToArray();
		}

		private string RawStringPath
		{
			get
			{
				// The cache is read once into a local, so the null check and the return see the
				// same value.
				string value = _stringPath;
				if (value != null)
					return value;

				if (IsEmpty)
				{
					value = string.Empty;
				}
				else if (_absolutePath.IsRootDirectory)
				{
					value = RootDirectoryName;
				}
				else
				{
					// Non-root paths are compared by NodePathHelper's comparison form, not by
					// StringPath itself.
					value = NodePathHelper.ToComparisonForm(NodePathHelper.NormalizeSeparators(_absolutePath.StringPath));
				}

				// Stores the value only if the cache is still null. Two threads that race compute
				// the form from the same absolute path, so returning the local result matches
				// whatever was stored.
				Interlocked.CompareExchange(ref _stringPath, value, null);
				return value;
			}
		}

		/// <summary>
		/// Returns IEnumerator&lt;string&gt; which can be used to iterate over <see cref="PathParts"/>.
		/// </summary>
		public IEnumerator<string> GetEnumerator() { return PathParts.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		/// <summary>
		/// Gets the number of the <see cref="PathParts"/> in the path.
		/// </summary>
		/// <value>
		/// The number of the path nodes in the path.
		/// </value>
		public int PathPartsCount
		{
			get
			{
				int path = _absolutePath.GetPathPartsCount();
				// The count excludes the leading part, and an empty path stays at 0 rather than
				// -1. For example, 3 absolute parts give 2.
				return path == 0 ? 0 : path - 1;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the backslash is allowed in file names.
		/// </summary>
		public static bool AllowBackslashInFileName { get { return NodePathHelper.AllowBackslashInFileName; } set { NodePathHelper.AllowBackslashInFileName = value; } }

		/// <summary>
		/// Indicates whether this instance is equal to another path.
		/// </summary>
		/// <returns>
		/// true if the paths are equal; otherwise, false.
		/// </returns>
		/// <param name="other">Path to compare.</param>
		public bool Equals(NodePath other)
		{
			// A null argument is never equal; otherwise the comparison forms are compared
			// ordinally with case ignored.
			return !ReferenceEquals(other, null) && RawStringPath.Equals(other.RawStringPath, StringComparison.OrdinalIgnoreCase);
		}

		AbsoluteNodePath AbsolutePath
		{
			get { return _absolutePath; }
			set { _absolutePath = value; }
		}

		/// <summary>
		/// Gets the sub path up to the specified path part.
		/// </summary>
		/// <param name="subPathEndIndex">Path part end index.</param>
		/// <returns>Sub path until end index.</returns>
		public NodePath GetSubPath(int subPathEndIndex)
		{
			// Shifts the public index into absolute-path indexing, so subPathEndIndex 2 becomes 3.
			var indexFix = subPathEndIndex + RootNodeAfterSeparatorIndex;
			return new NodePath(_absolutePath.GetSubPath(indexFix));
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <returns>
		/// true if the objects are equal; otherwise, false.
		/// </returns>
		/// <param name="obj">The Object to compare with the current Object.</param>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// The type check comes before the cast, so an object of another type returns false
			// rather than throwing.
			return obj.GetType() == GetType() && Equals((NodePath)obj);
		}

		/// <summary>
		/// Returns the concatenation of the current path and the specified path part.
		/// </summary>
		/// <returns>
		/// A new path with the <paramref name="pathPart"/> appended.
		/// </returns>
		/// <param name="pathPart">An incremental path to append to the current path instance.</param>
		public NodePath AddPathPart(string pathPart)
		{
			return new NodePath(_absolutePath.AddPathPart(pathPart));
		}

		/// <summary>
		/// Returns the path with a special extension added.
		/// </summary>
		/// <param name="extension">The extension to be added for this path.</param>
		/// <returns>The path with an extension added.</returns>
		public NodePath AddExtension(string extension)
		{
			return new NodePath(_absolutePath.AddExtension(extension));
		}

		/// <summary>
		/// Returns the path with a specified extension changed.
		/// </summary>
		/// <param name="extension">The extension to be changed for this path.</param>
		/// <returns>The path with an extension changed.</returns>
		/// <remarks>	
		/// The method works exactly the same as the <see cref="RemoveExtension"/> with 
		/// immediately following <see cref="AddExtension"/> call.
		/// </remarks>
		public NodePath ChangeExtension(string extension)
		{
			// A path without an extension goes through RemoveExtension unchanged and then gets the
			// new extension.
			return RemoveExtension().AddExtension(extension);
		}

		/// <summary>
		/// Returns the path with extension removed.
		/// </summary>
		/// <returns>The path with extension removed.</returns>
		/// <remarks>
		/// The root path is returned unchanged.
		/// </remarks>
		public NodePath RemoveExtension()
		{
			// The root is returned as the same instance rather than being passed to the absolute
			// path.
			if (_absolutePath.IsRootDirectory)
				return this;

			return new NodePath(_absolutePath.RemoveExtension());
		}

		/// <summary>
		/// Indicates whether the current <see cref="NodePath"/> object starts with the specified <see cref="NodePath"/>.
		/// </summary>
		/// <param name="otherPath">The <see cref="NodePath"/> to compare.</param>
		/// <returns>true if the current <see cref="NodePath"/> object starts with otherPath; otherwise, false.</returns>
		/// <exception cref="ArgumentNullException">otherPath is null. </exception>
		public bool StartsWith(NodePath otherPath)
		{
			if (otherPath == null)
				throw new ArgumentNullException("otherPath");

			// An empty path starts only with an empty path: empty versus non-empty is false in
			// both directions.
			if (IsEmpty || otherPath.IsEmpty)
				return otherPath.IsEmpty && IsEmpty;

			// A character prefix test on the comparison strings, with case ignored.
			return RawStringPath.StartsWith(otherPath.RawStringPath, StringComparison.OrdinalIgnoreCase);
		}


		/// <summary>
		/// Compares two instances of NodePath for equality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		/// <returns>True if left and right are equal; otherwise, false.</returns>
		public static bool operator ==(NodePath left, NodePath right)
		{
			return object.Equals(left, right);
		}

		/// <summary>
		/// Compares two instances of NodePath for inequality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		/// <returns>True if left and right are not equal; otherwise, false.</returns>
		public static bool operator !=(NodePath left, NodePath right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Returns a string value of the path.
		/// </summary>
		/// <returns>A string that represents the current <see cref="NodePath"/> instance.</returns>
		public override string ToString()
		{
			return StringPath;
		}

		/// <summary>
		/// Explicitly converts a NodePath to a string.
		/// </summary>
		/// <param name="path">The path to convert.</param>
		/// <returns>The string representing the path.</returns>
		public static explicit operator string(NodePath path)
		{
			return path.StringPath;
		}

		/// <summary>
		/// Implicitly converts a string to a NodePath.
		/// </summary>
		/// <param name="path">The string to convert.</param>
		/// <returns>The NodePath containing the passed value.</returns>
		public static implicit operator NodePath(string path) { return new NodePath(path); }

		/// <summary>
		/// Combines multiple path parts into one path.
		/// </summary>
		/// <param name="pathParts">A array of path parts to be combined into one path.</param>
		/// <returns>New instance of <see cref="NodePath"/>.</returns>
		public static NodePath Combine(params string[] pathParts)
		{
			return NodePathHelper.PerformCombine(pathParts);
		}

		/// <summary>
		/// Indicates whether the specified path is null or empty.
		/// </summary>
		/// <param name="path">The path to check.</param>
		/// <returns>true if the path is null or empty.</returns>
		public static bool IsNullOrEmpty(NodePath path)
		{
			// Null and the empty path are treated the same here.
			if (path == null)
				return true;

			return path.IsEmpty;
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode() { return StringComparer.OrdinalIgnoreCase.GetHashCode(RawStringPath); }

		#endregion	Public methods

		#region	Additional public methods of NodePath class
		/// <summary>
		/// Gives other code in the assembly the underlying absolute path without copying it.
		/// </summary>
		internal AbsoluteNodePath GetAbsolutePath()
		{
			return _absolutePath;
		}
		#endregion	Additional public methods of NodePath class

		#region	Internal methods

		private void CreateFromString(string stringPath)
		{
			// Validation runs before any parsing, and invalid input raises NodePathException with
			// the path in the message.
			if (!NodePathHelper.IsValidPath(stringPath))
				ThrowNodePathException(stringPath);
			try
			{
				// A NodePathException thrown by creation is replaced with one carrying the same
				// uniform message that validation uses.
				_absolutePath = AbsoluteNodePath.Create(PathCreationKey, NodePathHelper.NormalizeCustomHandling(stringPath), this);
			}
			catch (NodePathException)
			{
				ThrowNodePathException(stringPath);
			}
		}

		private static void ThrowNodePathException(string stringPath)
		{
			// Always throws. Because the call sites do not return after calling it, any code
			// placed after those calls would still be reachable at compile time.
			throw new NodePathException(StringExtension.FormatInvariant("{0}{1}.", "Invalid Path - ", stringPath));
		}

		#endregion	Internal methods

		#region	Internal types

		private sealed class NodePathEqualityComparer : IEqualityComparer<NodePath>
		{
			public bool Equals(NodePath firstPath, NodePath secondPath)
			{
				// Two nulls, or the same instance, are equal.
				if (ReferenceEquals(firstPath, secondPath))
					return true;

				if (ReferenceEquals(firstPath, null))
					return false;

				if (ReferenceEquals(secondPath, null))
					return false;

				// Values of different runtime types are never equal, which matches the type check
				// in Equals(object).
				if (firstPath.GetType() != secondPath.GetType())
					return false;

				return string.Equals(
					firstPath.RawStringPath,
					secondPath.RawStringPath,
					StringComparison.OrdinalIgnoreCase
					);
			}

			public int GetHashCode(NodePath obj)
			{
				// A null path hashes to 0, which is consistent with two nulls being equal.
				if (ReferenceEquals(obj, null))
					return 0;

				return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.RawStringPath);
			}
		}
		#endregion	Internal types
	}
}
