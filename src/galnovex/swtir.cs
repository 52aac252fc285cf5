/*
 * Models the server name (SNI) extension, type 0, as a list of cqquw host names. Raw bytes are
 * parsed into names with length checks. Each name is written back as a one-byte type, a two-byte
 * length and its ASCII bytes. gbbze computes and caches listLength and totalLength for xtjod to
 * write, so it must run first; a zero total writes only that zero.
 */
using System;
using System.Linq;
using Rebex;
namespace galnovex
{
	internal class swtir : qiird, IEquatable<swtir>
	{
		private const ushort serverNameExtensionType = 0;

		public const int poqvs = 1;

		public const int gxtdl = 65535;

		public const int xgnyv = 1;

		public const int aclab = 65535;

		public const int wbszd = 1;

		public const int osing = 2;

		public const int ojffb = 2;

		private ushort listLength;

		private ushort totalLength;

		[twiit]
		private ajaat<cqquw> serverNames;

		[twiit]
		private static Func<teddo, cqquw> serverNameReader = readServerName;

		public ajaat<cqquw> vxcpf => serverNames;

		/// <summary>
		/// True when the names report nlrkw, or when no zqqzj name type occurs more than once.
		/// </summary>
		public bool htntx
		{
			get
			{
				if (serverNames.nlrkw)
				{
					return true;
				}
				return !serverNames.GroupBy((cqquw name) => name.oijwz).Any((IGrouping<zqqzj, cqquw> group) => group.Count() > 1);
			}
		}

		public swtir(ajaat<cqquw> names, zutnx handshakeType)
			: base((gnrok)serverNameExtensionType, handshakeType)
		{
			// Every name must be valid (xomrq), so a default cqquw is rejected.
			using (ajaat<cqquw>.pqdbx enumerator = names.bdawn())
			{
				while (enumerator.MoveNext())
				{
					if (!enumerator.Current.xomrq)
					{
						throw new ArgumentException("Host name must be valid.");
					}
				}
			}
			serverNames = names;
		}

		public swtir(twqcv<byte> rawData, zutnx handshakeType)
			: base((gnrok)serverNameExtensionType, rawData, handshakeType)
		{
			readRawData();
		}

		public bool bfrpl()
		{
			return vxcpf.uowbn;
		}

		private void readRawData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				ushort length = reader.iefhy();
				// A zero length yields an empty list and any other length below 4 is rejected; the
				// name list length must then be at least 1 and exactly 4 less than the raw data,
				// so 14 raw bytes require a list length of 10.
				if (length == 0)
				{
					serverNames = twqcv<cqquw>.nmkwy;
					return;
				}
				if (length < 4)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				int nameListLength = reader.iefhy();
				if (nameListLength < 1 || nameListLength > 65535 || 4 + nameListLength != nenkz.Length)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				serverNames = vjijm.onmbl(reader, serverNameReader, nameListLength);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		public bool Equals(swtir other)
		{
			return serverNames.Equals(other.serverNames);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is swtir)
			{
				return Equals((swtir)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return serverNames.GetHashCode();
		}

		protected override ushort gbbze()
		{
			if (serverNames.uowbn)
			{
				return 0;
			}
			// Each name costs one type byte, two length bytes and its characters, so "ab" and
			// "xyz" give listLength 5 + 6 = 11 and totalLength 13.
			listLength = (ushort)(vxcpf.nlrkw ? (vxcpf.mqczr.eudrv + 3) : vxcpf.zhcra.Aggregate(0, (int total, cqquw name) => total + 1 + 2 + name.eudrv));
			totalLength = (ushort)(listLength + 2);
			return totalLength;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(totalLength);
			if (totalLength == 0)
			{
				return;
			}
			writer.qisrb(listLength);
			using (ajaat<cqquw>.pqdbx enumerator = serverNames.bdawn())
			{
				while (enumerator.MoveNext())
				{
					cqquw serverName = enumerator.Current;
					writer.knwvg((byte)serverName.oijwz);
					writer.qisrb((ushort)serverName.eudrv);
					writer.cbysd(EncodingTools.ASCII.GetBytes(serverName));
				}
			}
		}

		private static cqquw readServerName(teddo reader)
		{
			zqqzj nameType = (zqqzj)reader.pdokr();
			if (!ryxku.selnr(nameType))
			{
				throw new rhhcr("Unsupported SNI name type.");
			}
			int length = reader.iefhy();
			// The name type must first pass ryxku.selnr; a two-byte length cannot exceed 65535, so
			// this check in effect rejects only zero.
			if (length < 1 || length > 65535)
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			return new cqquw(vjijm.yosid(reader, length), nameType);
		}
	}
}
