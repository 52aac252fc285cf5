/*
 * Value type for one binder: a one-byte length followed by 32 to 255 bytes. The constructor
 * enforces that range and sets _entrySet. Deserialize reads the length byte and builds through the
 * constructor, and the serialization members refuse a default instance via EnsureSet.
 */
using System;
using Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions;

namespace galnovex
{
	internal struct hepbv : IEquatable<hepbv>
	{
		#region Constants

		public const int MaxLength = 255;
		public const int MinLength = 32;

		#endregion Constants

		private bool _entrySet;
		private galnovex.twqcv<byte> _value;

		#region Constructors

		public hepbv(galnovex.twqcv<byte> value)
			: this()
		{
			// The upper limit keeps the length within the one-byte prefix. A value outside the
			// range read from the wire, such as 31 bytes, throws ArgumentException here, not
			// ProtocolException.
			if (!value.aiiww || value.Count < MinLength || value.Count > MaxLength)
			{
				throw new ArgumentException(nameof(value));
			}
			_value = value;
			_entrySet = true;
		}

		#endregion Constructors

		#region Properties

		public galnovex.twqcv<byte> Value => _value;

		public bool yycux => _entrySet;

		#endregion Properties

		#region Equality members

		public bool Equals(hepbv other)
		{
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is hepbv && Equals((hepbv)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		#endregion

		public int GetSerializedLength()
		{
			EnsureSet();
			// One length byte plus the value, so a 32-byte binder gives 33.
			return 1 + Value.Count;
		}

		public void Serialize(ddacc packetStream)
		{
			if (packetStream == null)
			{
				throw new ArgumentNullException(nameof(packetStream));
			}
			EnsureSet();
			packetStream.knwvg((byte)_value.Count);
			nabgr.zdcua(packetStream, _value);
		}

		public static hepbv Deserialize(teddo bigEndianDataReader)
		{
			if (bigEndianDataReader == null)
			{
				throw new ArgumentNullException(nameof(bigEndianDataReader));
			}
			byte length = bigEndianDataReader.pdokr();
			return new hepbv(bigEndianDataReader.ftmwo(length));
		}

		private void EnsureSet()
		{
			if (!yycux)
			{
				PreconditionFailed.UnableToDisambiguateValueFromUnassigned<hepbv>();
			}
		}

		/// <summary>
		/// Passed to vjijm.onmbl by mpakj.Deserialize.
		/// </summary>
		public static Func<teddo, hepbv> Deserializer = Deserialize;
	}
}
