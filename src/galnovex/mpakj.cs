/*
 * Value type for the offered pre-shared keys: a list of identities followed by a list of binders,
 * each list prefixed with a two-byte byte length. The constructor requires both lists to be
 * non-empty, every element set, and equal counts; only then is _entrySet true, and the
 * serialization members refuse a default instance through EnsureSet. Deserialize reads and
 * range-checks the two lengths, parses each list with the element deserializers, and builds the
 * result through the same constructor, so parsed data meets the same rules.
 */
using System;
using Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions;

namespace galnovex
{
	internal struct mpakj : IEquatable<mpakj>
	{
		#region Constants

		/// <summary>
		/// The identity minimum of 7 is one identity with a one-byte value: 2 length bytes + 1 + 4
		/// age bytes. The binder minimum of 33 is one binder of hepbv.MinLength 32 plus
		/// its length byte.
		/// </summary>
		public const int MinIdentitiesLength = 7;
		public const int MaxIdentitiesLength = 65535;
		public const int MinBindersLength = 33;
		public const int MaxBindersLength = 65535;
		public const string LengthMismatchMessage = "Identities and binders should have same length.";

		#endregion Constants

		private galnovex.ajaat<fkrpg> _identities;
		private galnovex.ajaat<hepbv> _binders;
		private bool _entrySet;

		#region Constructors

		public mpakj(galnovex.ajaat<fkrpg> identities, galnovex.ajaat<hepbv> binders)
		{
			// Because && binds tighter than ||, this reads: empty, or a single unset identity, or
			// several identities with any unset. The binder check below follows the same pattern.
			if (identities.uowbn || (identities.nlrkw && !identities.mqczr.IsSet || identities.lxtoc && !AllIdentitiesSet(identities)))
			{
				throw new ArgumentException(nameof(identities));
			}
			if (binders.uowbn || (binders.nlrkw && !binders.mqczr.yycux || binders.lxtoc && !AllBindersSet(binders)))
			{
				throw new ArgumentException(nameof(binders));
			}
			// Counts must match one to one. For example, 2 identities with 1 binder throws with
			// LengthMismatchMessage.
			if (identities.jusok != binders.jusok)
			{
				throw new ArgumentException(LengthMismatchMessage);
			}
			_identities = identities;
			_binders = binders;
			_entrySet = true;
		}

		#endregion Constructors

		private static bool AllIdentitiesSet(galnovex.ajaat<fkrpg> identities)
		{
			foreach (fkrpg identity in identities)
			{
				if (!identity.IsSet)
				{
					return false;
				}
			}
			return true;
		}

		private static bool AllBindersSet(galnovex.ajaat<hepbv> binders)
		{
			foreach (hepbv binder in binders)
			{
				if (!binder.yycux)
				{
					return false;
				}
			}
			return true;
		}

		#region Properties

		public galnovex.ajaat<fkrpg> ozjis => _identities;

		public galnovex.ajaat<hepbv> mhcit => _binders;

		public bool IsSet => _entrySet;

		#endregion Properties

		#region Equality members

		public bool Equals(mpakj other)
		{
			return ozjis.Equals(other.ozjis) && mhcit.Equals(other.mhcit);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is mpakj && Equals((mpakj)obj);
		}

		public override int GetHashCode()
		{
			return ozjis.GetHashCode() * 397 ^ mhcit.GetHashCode();
		}

		#endregion

		public int GetSerializedLength()
		{
			EnsureSet();
			// Example: one identity with a 10-byte value (16 bytes) and one 32-byte binder (33
			// bytes) give 2 + 16 + 2 + 33 = 53.
			return 2 + GetIdentitiesLength() + 2 + GetBindersLength();
		}

		public void Serialize(ddacc stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(nameof(stream));
			}
			EnsureSet();
			SerializeIdentities(stream);
			// The binder list's byte length precedes the binders, mirroring the layout
			// SerializeIdentities writes for identities.
			stream.qisrb(GetBindersLength());
			if (_binders.nlrkw)
			{
				_binders.mqczr.Serialize(stream);
				return;
			}
			foreach (hepbv binder in mhcit)
			{
				binder.Serialize(stream);
			}
		}

		public static mpakj Deserialize(teddo bigEndianDataReader)
		{
			if (bigEndianDataReader == null)
			{
				throw new ArgumentNullException(nameof(bigEndianDataReader));
			}
			ushort identitiesLength = bigEndianDataReader.iefhy();
			if (identitiesLength < MinIdentitiesLength || identitiesLength > MaxIdentitiesLength)
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			// onmbl consumes identitiesLength bytes of fkrpg entries. Each identity's
			// constructor rejects an empty value.
			galnovex.twqcv<fkrpg> identities = vjijm.onmbl(bigEndianDataReader, fkrpg.Deserializer, identitiesLength);
			ushort bindersLength = bigEndianDataReader.iefhy();
			if (bindersLength < MinBindersLength || bindersLength > MaxBindersLength)
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			galnovex.twqcv<hepbv> binders = vjijm.onmbl(bigEndianDataReader, hepbv.Deserializer, bindersLength);
			// The explicit conversions turn the parsed lists into OneOrMany values. The
			// constructor then enforces non-empty lists, set elements and equal counts, throwing
			// ArgumentException rather than ProtocolException.
			return new mpakj((galnovex.ajaat<fkrpg>)identities, (galnovex.ajaat<hepbv>)binders);
		}

		/// <summary>
		/// Gives the binder list size plus its two length bytes, as used by
		/// PreSharedKeyExtension.GetBindersLength.
		/// </summary>
		public int GetBindersSerializedLength()
		{
			return 2 + GetBindersLength();
		}

		private void SerializeIdentities(ddacc stream)
		{
			stream.qisrb(GetIdentitiesLength());
			if (_identities.nlrkw)
			{
				_identities.mqczr.Serialize(stream);
				return;
			}
			foreach (fkrpg identity in _identities.zhcra)
			{
				identity.Serialize(stream);
			}
		}

		private void EnsureSet()
		{
			if (!IsSet)
			{
				PreconditionFailed.UnableToDisambiguateValueFromUnassigned<mpakj>();
			}
		}

		private ushort GetBindersLength()
		{
			if (_binders.nlrkw)
			{
				return (ushort)_binders.mqczr.GetSerializedLength();
			}
			int length = 0;
			foreach (hepbv binder in _binders.zhcra)
			{
				length += binder.GetSerializedLength();
			}
			// The int sum is cast to ushort and wraps above 65535. GetIdentitiesLength below does
			// the same.
			return (ushort)length;
		}

		private ushort GetIdentitiesLength()
		{
			if (_identities.nlrkw)
			{
				return (ushort)_identities.mqczr.GetSerializedLength();
			}
			int length = 0;
			foreach (fkrpg identity in _identities.zhcra)
			{
				length += identity.GetSerializedLength();
			}
			return (ushort)length;
		}
	}
}
