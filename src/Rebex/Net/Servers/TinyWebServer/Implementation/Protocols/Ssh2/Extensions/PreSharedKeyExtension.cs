/*
 * Pre-shared key extension holding either the offered identities and binders or a single selected
 * identity index, tracked by _hasOfferedPsks and _hasSelectedIdentity. Which form is parsed
 * depends on Direction: ClientHello data is read as OfferedPsks, and any other direction as a
 * two-byte index. GetDataLength picks the size for the form held and caches it in _dataLength,
 * which SerializeData writes first, so it must run before SerializeData.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class PreSharedKeyExtension : Ssh2Extension, IEquatable<PreSharedKeyExtension>
	{
		private const int DefaultSelectedIdentity = 0;

		private galnovex.mpakj _offeredPsks;
		/// <summary>
		/// Set only by the offered-keys constructor. Parsing leaves it false.
		/// </summary>
		private bool _isResumption;
		private ushort _selectedIdentity;
		private bool _hasOfferedPsks;
		private bool _hasSelectedIdentity;
		private ushort _dataLength;

		#region Constructors

		public PreSharedKeyExtension(galnovex.mpakj offeredPsks, ExtensionDirection extensionDirection, bool isResumption)
				: base(ExtensionType.PreSharedKey, extensionDirection)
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

		public PreSharedKeyExtension(galnovex.mpakj offeredPsks, ExtensionDirection extensionDirection)
				: this(offeredPsks, extensionDirection, false)
		{
		}

		/// <summary>
		/// Builds the other form, carrying only the index of the chosen identity.
		/// </summary>
		public PreSharedKeyExtension(ushort selectedIdentity, ExtensionDirection extensionDirection)
				: base(ExtensionType.PreSharedKey, extensionDirection)
		{
			_selectedIdentity = selectedIdentity;
			_hasSelectedIdentity = true;
			_hasOfferedPsks = false;
		}

		public PreSharedKeyExtension(galnovex.twqcv<byte> data, ExtensionDirection extensionDirection)
				: base(ExtensionType.PreSharedKey, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public galnovex.mpakj cnjnf => _offeredPsks;

		public ushort SelectedIdentity => _selectedIdentity;

		public bool HasOfferedPsks => _hasOfferedPsks;

		public bool HasSelectedIdentity => _hasSelectedIdentity;

		public bool IsResumption => _isResumption;

		#endregion Properties

		public int GetBindersLength()
		{
			// Returns 0 for the selected-identity form. Otherwise it returns the binder list size
			// including its two length bytes; for example, one 32-byte binder gives 35.
			if (!HasOfferedPsks)
			{
				return 0;
			}
			return cnjnf.GetBindersSerializedLength();
		}

		#region Equality members

		public bool Equals(PreSharedKeyExtension other)
		{
			// This compares SelectedIdentity and cnjnf but not the form flags. For a
			// selected-identity instance, cnjnf is the default value.
			return SelectedIdentity == other.SelectedIdentity && cnjnf.Equals(other.cnjnf);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is PreSharedKeyExtension && Equals((PreSharedKeyExtension)obj);
		}

		public override int GetHashCode()
		{
			return cnjnf.GetHashCode() * 397 ^ SelectedIdentity.GetHashCode();
		}

		#endregion

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(_dataLength);
			// Only one form is ever written. The offered form returns here without writing an
			// index.
			if (HasOfferedPsks)
			{
				_offeredPsks.Serialize(writer);
				return;
			}
			writer.Write(_selectedIdentity);
		}

		protected override ushort GetDataLength()
		{
			if (HasOfferedPsks)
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
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				// At least 2 bytes are required, the size of a selected identity. The offered
				// form's own minimums are checked by mpakj.Deserialize.
				if (reader.ReadUInt16() < 2)
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				if (Direction == ExtensionDirection.ClientHello)
				{
					ReadOfferedPsks(reader);
					return;
				}
				ReadSelectedIdentity(reader);
			}
		}

		private void ReadSelectedIdentity(BigEndianDataReader reader)
		{
			_selectedIdentity = reader.ReadUInt16();
			// Any bytes after the two-byte index are rejected before the form flags are set.
			if (!SerializationHelper.AllBytesAreRead(reader))
			{
				throw new ProtocolException("Invalid raw (byte[]) data for extension.");
			}
			_hasSelectedIdentity = true;
			_hasOfferedPsks = false;
		}

		private void ReadOfferedPsks(BigEndianDataReader reader)
		{
			_offeredPsks = galnovex.mpakj.Deserialize(reader);
			// mpakj.Deserialize reads exactly the two lists, so anything after them is
			// rejected here.
			if (!SerializationHelper.AllBytesAreRead(reader))
			{
				throw new ProtocolException("Invalid raw (byte[]) data for extension.");
			}
			_hasSelectedIdentity = false;
			_hasOfferedPsks = true;
		}
	}
}
