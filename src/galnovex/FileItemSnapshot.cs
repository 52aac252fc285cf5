/*
 * Holds a point-in-time record of a file system item in which each attribute may be missing. The
 * constructor takes nullable values and, for each one supplied, stores it and sets a matching bit
 * in Flags. Readers must test that bit before trusting a property, because an absent value leaves
 * its field at the type default. Times supplied to the constructor are kept in UTC.
 */
using System;
using Rebex.IO;

namespace galnovex
{
	/// <summary>
	/// Represents a file system Item snapshot.
	/// </summary>
	internal class FileItemSnapshot
	{
		/// <summary>
		/// Built only by OR-ing bits in the constructor; no other member changes it, so later use
		/// of the setters never alters it.
		/// </summary>
		private bcwyp flags;
		private ItemType itemType;
		private squvx permissions;
		private string itemName;
		private long itemLength;
		private DateTime lastWrite;
		private DateTime lastAccess;
		private DateTime lastChange;
		private bool marked;

		/// <summary>
		/// Gets flags specifying which values in this object are set.
		/// </summary>
		public bcwyp Flags => flags;


		/// <summary>Gets the snapshot item type.</summary>
		/// <remarks>If <see cref="Flags" /> contains <see cref="bcwyp.ompmp"/>, value is valid.</remarks>
		public ItemType Type => itemType;

		/// <summary>Gets the snapshot item permissions mode.</summary>
		/// <remarks>Content of this field is platform-specific. If <see cref="Flags" /> contains <see cref="bcwyp.tbscg"/>, value is valid.</remarks>
		public squvx Mode => permissions;

		/// <summary>Gets or sets the snapshot item name.</summary>
		/// <remarks>
		/// <p>If <see cref="Flags" /> contains <see cref="bcwyp.tsjaa"/>, value is valid.</p>
		/// </remarks>
		public string Name {
			// The setter replaces the name without setting bcwyp.tsjaa, so a name assigned after
			// construction is not reported in Flags.
			get => itemName;
			set => itemName = value;
		}

		/// <summary>Gets the size of an item.</summary>
		/// <remarks>If <see cref="Flags" /> contains <see cref="bcwyp.phaom"/>, value is valid.</remarks>
		public long Length => itemLength;

		/// <summary>Gets the time of last item content modification.</summary>
		/// <remarks>Time is in UTC. If <see cref="Flags" /> contains <see cref="bcwyp.edaqp"/>, value is valid.</remarks>
		public DateTime LastWriteTime => lastWrite;

		/// <summary>Gets or sets the time of last access.</summary>
		/// <remarks>
		///		<p>Time is in UTC. If <see cref="Flags" /> contains <see cref="bcwyp.jiuim"/>, value is valid.</p>
		/// </remarks>
		public DateTime LastAccessTime {
			// Unlike the constructor, the setter stores the value as given, with no UTC conversion
			// and without setting bcwyp.jiuim.
			get => lastAccess;
			set => lastAccess = value;
		}

		/// <summary>Gets the time of last item metadata modification.</summary>
		/// <remarks>Time is in UTC. If <see cref="Flags" /> contains <see cref="bcwyp.frzof"/>, value is valid.</remarks>
		public DateTime ChangeTime => lastChange;


		/// <summary>
		/// Initializes a new instance of the <see cref="FileItemSnapshot" /> class in a specified state.
		/// </summary>
		/// <param name="type">Specifies the Item type.</param>
		/// <param name="mode">Specifies the Item permissions mode.</param>
		/// <param name="name">Specifies the Item name.</param>
		/// <param name="length">Specifies the Item size.</param>
		/// <param name="lastWriteTime">Specifies the last time of Item content modification.</param>
		/// <param name="lastAccessTime">Specifies the last time of access.</param>
		/// <param name="changeTime">Specifies the last time of Item metadata modification.</param>
		/// <remarks>Each given value is stored and the matching flag is set in <see cref="Flags" />.</remarks>
		public FileItemSnapshot(ItemType? type, squvx? mode, string name, long? length,
			DateTime? lastWriteTime, DateTime? lastAccessTime, DateTime? changeTime)
		{
			if (type != null)
			{
				flags |= bcwyp.ompmp;
				itemType = type.Value;
			}
			if (mode != null)
			{
				flags |= bcwyp.tbscg;
				permissions = mode.Value;
			}
			// A null name leaves the flag clear, while an empty string still counts as supplied.
			if (name != null)
			{
				flags |= bcwyp.tsjaa;
				itemName = name;
			}
			if (length != null)
			{
				flags |= bcwyp.phaom;
				itemLength = length.Value;
			}
			if (lastWriteTime != null)
			{
				flags |= bcwyp.edaqp;
				// ToUniversalTime treats a value of Unspecified kind as local time and shifts it
				// by the local offset; a value already of Utc kind is kept unchanged.
				lastWrite = lastWriteTime.Value.ToUniversalTime();
			}
			if (lastAccessTime != null)
			{
				flags |= bcwyp.jiuim;
				lastAccess = lastAccessTime.Value.ToUniversalTime();
			}
			if (changeTime != null)
			{
				flags |= bcwyp.frzof;
				lastChange = changeTime.Value.ToUniversalTime();
			}
			// Every snapshot starts unmarked; only the IsMarked setter changes this, and marking
			// affects no other member.
			IsMarked = false;
		}

		internal bool IsMarked
		{
			get => marked;
			set => marked = value;
		}
	}
}
