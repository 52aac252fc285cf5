/*
 * Value type for one pre-shared key identity: a two-byte length, 1 to 65535 identity bytes, and a
 * four-byte unsigned ticket age. The constructor enforces the length range, so Deserialize, which
 * reads the parts in that order and builds through the constructor, throws ArgumentException for
 * an empty identity. The serialization members call EnsureSet to refuse a default instance.
 */
using System;
using Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions;

namespace galnovex
{
	internal struct fkrpg : IEquatable<fkrpg>
	{
		#region Constants

		public const int MaxLength = 65535;
		public const int MinLength = 1;

		#endregion Constants

		private bool _entrySet;
		private galnovex.twqcv<byte> _identity;
		private uint _obfuscatedTicketAge;

		#region Constructors

		public fkrpg(galnovex.twqcv<byte> identity, uint obfuscatedTicketAge)
			: this()
		{
			// The upper bound matches the two-byte length prefix, so any accepted value is written
			// with an exact length.
			if (!identity.aiiww || identity.Count > MaxLength || identity.Count < MinLength)
			{
				throw new ArgumentException(nameof(identity));
			}
			_identity = identity;
			_obfuscatedTicketAge = obfuscatedTicketAge;
			_entrySet = true;
		}

		#endregion Constructors

		#region Properties

		public bool IsSet => _entrySet;

		public galnovex.twqcv<byte> Identity => _identity;

		public uint ObfuscatedTicketAge => _obfuscatedTicketAge;

		#endregion Properties

		#region Equality members

		public bool Equals(fkrpg other)
		{
			return Identity.Equals(other.Identity) && ObfuscatedTicketAge == other.ObfuscatedTicketAge;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is fkrpg && Equals((fkrpg)obj);
		}

		public override int GetHashCode()
		{
			// The uint is cast to int for the XOR. In the default unchecked context, large values
			// wrap to negative rather than throw.
			return Identity.GetHashCode() * 397 ^ (int)ObfuscatedTicketAge;
		}

		#endregion

		public int GetSerializedLength()
		{
			EnsureSet();
			// Example: a 10-byte identity gives 2 + 10 + 4 = 16 bytes.
			return 2 + _identity.Count + 4;
		}

		public static fkrpg Deserialize(teddo bigEndianDataReader)
		{
			if (bigEndianDataReader == null)
			{
				throw new ArgumentNullException(nameof(bigEndianDataReader));
			}
			ushort identityLength = bigEndianDataReader.iefhy();
			galnovex.twqcv<byte> identity = bigEndianDataReader.ftmwo(identityLength);
			uint obfuscatedTicketAge = bigEndianDataReader.upnce();
			return new fkrpg(identity, obfuscatedTicketAge);
		}

		public void Serialize(ddacc stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(nameof(stream));
			}
			EnsureSet();
			stream.qisrb((ushort)_identity.Count);
			nabgr.zdcua(stream, _identity);
			// Written as four bytes after the identity, matching the upnce in Deserialize.
			stream.pngmp(_obfuscatedTicketAge);
		}

		private void EnsureSet()
		{
			if (!IsSet)
			{
				PreconditionFailed.UnableToDisambiguateValueFromUnassigned<fkrpg>();
			}
		}

		public static Func<teddo, fkrpg> Deserializer = Deserialize;
	}
}
