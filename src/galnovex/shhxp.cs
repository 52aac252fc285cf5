/*
 * Value type for one key share entry, written as a two-byte group code, a two-byte length and the
 * exchange bytes. A default instance has _entrySet false, and Serialize refuses it through
 * PreconditionFailed. Only the constructor sets the flag, and DeserializeAndAdvance builds through
 * that constructor, so parsed entries are always set.
 */
using System;
using Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions;

namespace galnovex
{
	internal struct shhxp : IEquatable<shhxp>
	{
		#region Constants

		/// <summary>
		/// Bounds on the exchange value length, checked only by DeserializeAndAdvance. A received
		/// length of zero is rejected.
		/// </summary>
		public const int MinSize = 1;
		public const int MaxSize = ushort.MaxValue;

		#endregion Constants

		private Rebex.Net.NamedGroup _keyExchange;
		private galnovex.twqcv<byte> _exchangeValue;
		private bool _entrySet;

		#region Constructors

		public shhxp(Rebex.Net.NamedGroup group, galnovex.twqcv<byte> keyExchange)
			: this()
		{
			// A null buffer throws ArgumentNullException. An empty but non-null buffer is accepted
			// here.
			if (!keyExchange.aiiww)
			{
				throw new ArgumentNullException(nameof(keyExchange));
			}

			_keyExchange = group;
			_exchangeValue = keyExchange;

			_entrySet = true;
		}

		#endregion Constructors

		#region Properties

		public Rebex.Net.NamedGroup wgfta => _keyExchange;

		public galnovex.twqcv<byte> frkig => _exchangeValue;

		public bool IsSet => _entrySet;

		#endregion Properties

		public ushort GetSerializedLength()
		{
			// Two bytes for the group, two for the length, then the value, so a 32-byte value
			// gives 36. The ushort cast wraps if UsedCount exceeds 65531.
			return (ushort)(2 + 2 + frkig.Count);
		}

		public void Serialize(ddacc stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(nameof(stream));
			}
			if (!_entrySet)
			{
				PreconditionFailed.UnableToDisambiguateValueFromUnassigned<shhxp>();
			}

			stream.qisrb((ushort)_keyExchange);
			stream.qisrb((ushort)frkig.Count);
			nabgr.zdcua(stream, frkig);
		}

		public static shhxp DeserializeAndAdvance(teddo bigEndianReader)
		{
			if (bigEndianReader == null)
			{
				throw new ArgumentNullException(nameof(bigEndianReader));
			}
			// The group code is cast without checking that it is a defined Rebex.Net.NamedGroup, so
			// unknown codes pass through.
			Rebex.Net.NamedGroup keyExchange = (Rebex.Net.NamedGroup)bigEndianReader.iefhy();
			ushort keyLength = bigEndianReader.iefhy();
			if (keyLength < MinSize || keyLength > MaxSize)
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			galnovex.twqcv<byte> publicKey = bigEndianReader.ftmwo(keyLength);
			return new shhxp(keyExchange, publicKey);
		}

		#region Equality members

		public bool Equals(shhxp other)
		{
			// Equality includes the set flag, so a default entry never equals a constructed one.
			if (_entrySet != other._entrySet || _keyExchange != other._keyExchange)
			{
				return false;
			}
			return frkig.Equals(other.frkig);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is shhxp && Equals((shhxp)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = _entrySet.GetHashCode();
				hashCode = (hashCode * 397) ^ (ushort)_keyExchange;
				hashCode = (hashCode * 397) ^ frkig.GetHashCode();
				return hashCode;
			}
		}

		#endregion
	}
}
