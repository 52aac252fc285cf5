/*
 * Holds a key share extension carrying a list of key share entries, built either from given
 * entries or by parsing raw extension bytes. Parsing reads a two-byte data length, then a two-byte
 * list length and the entries, and rejects any bytes left over. Writing is split in two steps:
 * gbbze computes and caches both lengths, and xtjod writes those cached values, so gbbze must
 * run first for the current entries.
 */
using System;

namespace galnovex
{
	internal class hotze : qiird, IEquatable<hotze>
	{
		/// <summary>
		/// Both length fields are filled only by gbbze and read only by xtjod.
		/// </summary>
		private ushort _length;
		private int _keyShareEntriesLength;

		#region Constructors

		public hotze(ajaat<shhxp> publicKeys, zutnx extensionDirection)
			: base(gnrok.poyoi, extensionDirection)
		{
			uoyxw = publicKeys;
		}

		public hotze(twqcv<byte> data, zutnx extensionDirection)
			: base(gnrok.poyoi, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion

		#region Properties

		public ajaat<shhxp> uoyxw { get; private set; }

		#endregion

		#region Private methods

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// The leading data length must be at least 2, room for the list length. Its exact
				// value is not compared with what follows; the final check rejects any bytes left
				// unread.
				if (reader.iefhy() < 2)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				uoyxw = (ajaat<shhxp>)DeserializeKeyShareEntries(reader);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		#endregion

		#region Equality members

		public bool Equals(hotze other)
		{
			return uoyxw.Equals(other.uoyxw);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is hotze && Equals((hotze)obj);
		}

		public override int GetHashCode()
		{
			return uoyxw.GetHashCode();
		}

		#endregion

		protected override ushort gbbze()
		{
			_keyShareEntriesLength = 0;
			foreach (shhxp entry in uoyxw)
			{
				_keyShareEntriesLength += entry.GetSerializedLength();
			}

			// Example: entries with 32-byte and 65-byte exchange values take 36 + 69 = 105 bytes,
			// so _length becomes 107.
			_length = (ushort)(_keyShareEntriesLength + 2); // 2 B is byte length of the entry list

			return _length;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(_length);
			writer.qisrb((ushort)_keyShareEntriesLength);
			foreach (shhxp entry in uoyxw)
			{
				entry.Serialize(writer);
			}
		}

		private static twqcv<shhxp> DeserializeKeyShareEntries(teddo reader)
		{
			ushort byteLength = reader.iefhy();
			// A zero list length yields an empty collection rather than an error, so an extension
			// with no entries still parses.
			if (byteLength == 0)
			{
				return twqcv<shhxp>.nmkwy;
			}
			// onmbl consumes byteLength bytes of entries through DeserializeAndAdvance, and
			// each entry checks its own length.
			return vjijm.onmbl(reader, shhxp.DeserializeAndAdvance, byteLength);
		}
	}
}
