/*
 * Pre-shared key extension holding either the offered identities and binders or a single selected
 * identity index, tracked by _hasOfferedPsks and _hasSelectedIdentity. Which form is parsed
 * depends on the message type brzor: ClientHello data is read as offered keys (mpakj), and any
 * other message as a two-byte index. gbbze picks the size for the form held and caches it in
 * _dataLength, which xtjod writes first, so it must run before xtjod.
 */
using System;

namespace galnovex
{
	internal class yzajj : qiird, IEquatable<yzajj>
	{
		private mpakj _offeredPsks;
		/// <summary>
		/// Set only by the offered-keys constructor. Parsing leaves it false.
		/// </summary>
		private bool _isResumption;
		private ushort _selectedIdentity;
		private bool _hasOfferedPsks;
		private bool _hasSelectedIdentity;
		private ushort _dataLength;

		#region Constructors

		public yzajj(mpakj offeredPsks, zutnx extensionDirection, bool isResumption)
				: base(gnrok.sbkss, extensionDirection)
		{
			if (!offeredPsks.IsSet)
			{
				// A default mpakj is rejected. A set one already has matching non-empty
				// lists.
				throw new ArgumentException(nameof(offeredPsks));
			}
			_offeredPsks = offeredPsks;
			_isResumption = isResumption;
			_hasOfferedPsks = true;
			_hasSelectedIdentity = false;
		}

		public yzajj(mpakj offeredPsks, zutnx extensionDirection)
				: this(offeredPsks, extensionDirection, false)
		{
		}

		public yzajj(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.sbkss, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public mpakj cnjnf => _offeredPsks;

		public ushort ydbmj => _selectedIdentity;

		public bool pjvpm => _hasOfferedPsks;

		public bool cjmls => _hasSelectedIdentity;

		/// <summary>
		/// True when the extension holds neither offered keys nor a selected identity.
		/// </summary>
		public bool ffype => !_hasOfferedPsks && !_hasSelectedIdentity;

		public bool IsResumption => _isResumption;

		#endregion Properties

		public int apdso()
		{
			// Returns 0 for the selected-identity form. Otherwise it returns the binder list size
			// including its two length bytes; for example, one 32-byte binder gives 35.
			if (!pjvpm)
			{
				return 0;
			}
			return cnjnf.GetBindersSerializedLength();
		}

		#region Equality members

		public bool Equals(yzajj other)
		{
			// This compares ydbmj and cnjnf but not the form flags. For a
			// selected-identity instance, cnjnf is the default value.
			return ydbmj == other.ydbmj && cnjnf.Equals(other.cnjnf);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is yzajj && Equals((yzajj)obj);
		}

		public override int GetHashCode()
		{
			return cnjnf.GetHashCode() * 397 ^ ydbmj.GetHashCode();
		}

		#endregion

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(_dataLength);
			// Only one form is ever written. The offered form returns here without writing an
			// index.
			if (pjvpm)
			{
				_offeredPsks.Serialize(writer);
				return;
			}
			writer.qisrb(_selectedIdentity);
		}

		protected override ushort gbbze()
		{
			if (pjvpm)
			{
				_dataLength = (ushort)_offeredPsks.GetSerializedLength();
			}
			else
			{
				// A selected identity is one ushort, two bytes.
				_dataLength = 2;
			}
			return _dataLength;
		}

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// At least 2 bytes are required, the size of a selected identity. The offered
				// form's own minimums are checked by mpakj.Deserialize.
				if (reader.iefhy() < 2)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				if (brzor == zutnx.qdqfo)
				{
					ReadOfferedPsks(reader);
					return;
				}
				ReadSelectedIdentity(reader);
			}
		}

		private void ReadSelectedIdentity(teddo reader)
		{
			_selectedIdentity = reader.iefhy();
			// Any bytes after the two-byte index are rejected before the form flags are set.
			if (!vjijm.afyuv(reader))
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			_hasSelectedIdentity = true;
			_hasOfferedPsks = false;
		}

		private void ReadOfferedPsks(teddo reader)
		{
			_offeredPsks = mpakj.Deserialize(reader);
			// mpakj.Deserialize reads exactly the two lists, so anything after them is
			// rejected here.
			if (!vjijm.afyuv(reader))
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			_hasSelectedIdentity = false;
			_hasOfferedPsks = true;
		}
	}
}
