/*
 * Holds an immutable set of creation, last-access and last-write timestamps, all normalized to UTC
 * as they are built. Every instance, including the ones returned by the With* methods, passes
 * through the constructor and AdaptDate. Equality, hashing and the == operators compare the three
 * values, while Empty and IsNullOrEmpty mark a node with no real times.
 */
using System;

namespace Rebex.IO.FileSystem
{
	internal class NodeTimeInfo : IEquatable<NodeTimeInfo>
	{
		public static NodeTimeInfo Empty { get; private set; }

		public DateTime CreationTime { get; private set; }
		public DateTime LastAccessTime { get; private set; }
		public DateTime LastWriteTime { get; private set; }

		private const int CombineHashPrimeNumber = 397;

		static NodeTimeInfo()
		{
			// All three are MinValue; AdaptDate only relabels them as Utc, with no shift.
			Empty = new NodeTimeInfo(
				createTime: DateTime.MinValue,
				lastAccessTime: DateTime.MinValue,
				lastWriteTime: DateTime.MinValue);
		}

		public NodeTimeInfo(
			DateTime? createTime = default(DateTime?),
			DateTime? lastAccessTime = default(DateTime?),
			DateTime? lastWriteTime = default(DateTime?))
		{
			// A null argument means now, and each UtcNow call is a separate clock read, so the
			// three values can differ slightly.
			CreationTime = AdaptDate(createTime ?? DateTime.UtcNow);
			LastAccessTime = AdaptDate(lastAccessTime ?? DateTime.UtcNow);
			LastWriteTime = AdaptDate(lastWriteTime ?? DateTime.UtcNow);
		}

		private DateTime AdaptDate(DateTime dateTime)
		{
			// An unspecified kind is taken as already UTC and rebuilt to whole seconds:
			// 10:15:30.250 becomes 10:15:30 Utc, with no hour shift.
			if (dateTime.Kind == DateTimeKind.Unspecified)
				return new DateTime(
					dateTime.Year,
					dateTime.Month,
					dateTime.Day,
					dateTime.Hour,
					dateTime.Minute,
					dateTime.Second,
					DateTimeKind.Utc);
			// Local values are converted, so a local time and its UTC equivalent give equal
			// instances.
			if (dateTime.Kind == DateTimeKind.Local)
				return dateTime.ToUniversalTime();

			return dateTime;
		}

		public bool Equals(NodeTimeInfo other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;

			return
				CreationTime.Equals(other.CreationTime) &&
				LastAccessTime.Equals(other.LastAccessTime) &&
				LastWriteTime.Equals(other.LastWriteTime);
		}

		public NodeTimeInfo WithCreateTime(DateTime createTime)
		{
			// Stored values are already UTC, so passing them back through the constructor leaves
			// them unchanged.
			return new NodeTimeInfo(
				createTime: createTime,
				lastAccessTime: LastAccessTime,
				lastWriteTime: LastWriteTime);
		}

		public NodeTimeInfo WithLastAccessTime(DateTime lastAccessTime)
		{
			return new NodeTimeInfo(
				createTime: CreationTime,
				lastAccessTime: lastAccessTime,
				lastWriteTime: LastWriteTime);
		}

		public NodeTimeInfo WithLastWriteTime(DateTime lastWriteTime)
		{
			return new NodeTimeInfo(
				createTime: CreationTime,
				lastAccessTime: LastAccessTime,
				lastWriteTime: lastWriteTime);
		}

		public static bool IsNullOrEmpty(NodeTimeInfo timeInfo)
		{
			if (timeInfo == null)
				return true;

			// Compares by value, so any instance built with three MinValue times also counts as
			// empty.
			return Equals(timeInfo, Empty);
		}

		public static bool operator ==(NodeTimeInfo left, NodeTimeInfo right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(NodeTimeInfo left, NodeTimeInfo right)
		{
			return !Equals(left, right);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;

			return obj.GetType() == GetType() && Equals((NodeTimeInfo)obj);
		}

		public override int GetHashCode()
		{
			return
				(CreationTime.GetHashCode() * CombineHashPrimeNumber ^
				LastAccessTime.GetHashCode()) * CombineHashPrimeNumber ^
				LastWriteTime.GetHashCode();
		}

		public override string ToString()
		{
			return
				"CreateTime: " + CreationTime + ", " +
				"LastAccessTime: " + LastAccessTime + ", " +
				"LastWriteTime: " + LastWriteTime;
		}
	}
}
