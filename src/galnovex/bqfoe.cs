/*
 * Holds the pre-shared key exchange modes, each a single byte, and answers whether psk_ke (perxh)
 * or psk_dhe_ke (chhnq) is offered. Parsing reads a two-byte data length, a one-byte count and
 * that many mode bytes, rejecting any byte that is not a defined PskKeyExchangeMode and any
 * leftover data. gbbze caches the count and total size for xtjod, so it must be called first.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal class bqfoe : qiird, IEquatable<bqfoe>
	{
		private ushort _dataLength;
		private int _listLength;

		#region Constructors

		public bqfoe(ajaat<PskKeyExchangeMode> keModes, zutnx extensionDirection)
				: base(gnrok.besde, extensionDirection)
		{
			// An empty collection is rejected. One or more modes are accepted, including
			// duplicates.
			if (keModes.uowbn)
			{
				throw new ArgumentException(nameof(keModes));
			}
			ozvso = keModes;
		}

		public bqfoe(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.besde, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public ajaat<PskKeyExchangeMode> ozvso { get; private set; }

		#endregion Properties

		public bool perxh()
		{
			return Contains(PskKeyExchangeMode.psk_ke);
		}

		public bool chhnq()
		{
			return Contains(PskKeyExchangeMode.psk_dhe_ke);
		}

		private bool Contains(PskKeyExchangeMode mode)
		{
			// A single mode is compared directly. Otherwise the collection is scanned until the
			// first match, and false means no element matched.
			if (ozvso.nlrkw)
			{
				return ozvso.mqczr == mode;
			}
			foreach (PskKeyExchangeMode item in ozvso.zhcra)
			{
				if (item == mode)
				{
					return true;
				}
			}
			return false;
		}

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// Only a zero data length is rejected here. The count byte and the leftover check
				// cover the rest.
				if (reader.iefhy() < 1)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				byte count = reader.pdokr();
				// A count of 1 builds the single form from one read. Any other count goes through
				// hzxkg with the ModeReader delegate.
				ozvso = count == 1
					? (ajaat<PskKeyExchangeMode>)ReadMode(reader)
					: (ajaat<PskKeyExchangeMode>)vjijm.hzxkg(reader, ModeReader, count);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static PskKeyExchangeMode ReadMode(teddo reader)
		{
			byte value = reader.pdokr();
			// The byte is cast and checked with Enum.IsDefined, so an unknown mode value fails
			// the whole parse.
			if (!Enum.IsDefined(typeof(PskKeyExchangeMode), (PskKeyExchangeMode)value))
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			return (PskKeyExchangeMode)value;
		}

		#region Equality members

		public bool Equals(bqfoe other)
		{
			return ozvso.Equals(other.ozvso);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is bqfoe && Equals((bqfoe)obj);
		}

		public override int GetHashCode()
		{
			return ozvso.GetHashCode();
		}

		#endregion

		protected override ushort gbbze()
		{
			_listLength = ozvso.jusok;
			// One count byte plus one byte per mode, so 2 modes give 3. The count is written as a
			// byte, so more than 255 modes would wrap.
			_dataLength = (ushort)(_listLength + 1);
			return _dataLength;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(_dataLength);
			writer.knwvg((byte)_listLength);
			foreach (PskKeyExchangeMode mode in ozvso)
			{
				writer.knwvg((byte)mode);
			}
		}

		/// <summary>
		/// Static delegate passed to hzxkg, so ReadMode's check applies to every parsed mode.
		/// </summary>
		private static Func<teddo, PskKeyExchangeMode> ModeReader = ReadMode;
	}
}
