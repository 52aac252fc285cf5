/*
 * Wraps a FileAttributes flag set in an object whose Equals, GetHashCode and == / != operators
 * depend only on those flags. Two instances built from the same flags are therefore
 * interchangeable, for example as dictionary keys. The flags are fixed at construction, because
 * only the constructor calls the private setter.
 */
using System;
using System.IO;
using Rebex.Internal;

namespace Rebex.IO.FileSystem
{
	/// <summary>
	/// Represents node attributes.
	/// </summary>
	internal class NodeAttributes : IEquatable<NodeAttributes>
	{
		private FileAttributes _fileAttributes;

		/// <summary>
		/// Initializes a new instance of the NodeAttributes class.
		/// </summary>
		/// <param name="fileAttributes">The file attributes.</param>
		public NodeAttributes(FileAttributes fileAttributes)
		{
			FileAttributes = fileAttributes;
		}

		/// <summary>
		/// General attributes of the file system object.
		/// </summary>
		public FileAttributes FileAttributes
		{
			get { return _fileAttributes; }
			private set { _fileAttributes = value; }
		}

		/// <summary>
		/// Value determining whether the file or directory is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			// Bitwise test of the ReadOnly bit. For example, ReadOnly|Hidden gives a nonzero
			// result (true), while Directory alone gives 0 (false).
			get { return (FileAttributes & FileAttributes.ReadOnly) != 0; }
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(NodeAttributes other)
		{
			// A null argument is never equal; the identity check only skips the comparison for the
			// same instance.
			if (ReferenceEquals(other, null))
				return false;

			if (ReferenceEquals(this, other))
				return true;

			return FileAttributes == other.FileAttributes;
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the FileAttributes; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object.</param>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// The runtime types must match before the flags are compared, so through this overload
			// an instance of a derived type never equals a base instance.
			if (obj.GetType() != GetType())
				return false;

			return Equals((NodeAttributes)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:Rebex.IO.FileSystem.NodeAttributes"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// The flag bits cast to int serve as the hash, so equal flags always give equal
			// hashes, as Equals requires.
			return (int)FileAttributes;
		}

		/// <summary>
		/// Compares two instances of NodeAttributes for equality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		/// <returns>True if left and right are equal; otherwise, false.</returns>
		public static bool operator ==(NodeAttributes left, NodeAttributes right)
		{
			// object.Equals treats two nulls as equal and one null as unequal, then calls the
			// virtual Equals(object).
			return object.Equals(left, right);
		}
		
		/// <summary>
		/// Compares two instances of NodeAttributes for inequality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		/// <returns>True if left and right are not equal; otherwise, false.</returns>
		public static bool operator !=(NodeAttributes left, NodeAttributes right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:Rebex.IO.FileSystem.NodeAttributes"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		/// <filterpriority>1</filterpriority>
		public override string ToString()
		{
			// Shows only the flag value, the single piece of state.
			return StringExtension.Format("FileAttributes: {0}", FileAttributes);
		}
	}
}
