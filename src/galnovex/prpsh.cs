/*
 * Models the supported-versions extension (type 43), holding wiwjy versions. The handshake type
 * brzor decides the layout: for zutnx.xqjsn it reads a single selected version, and otherwise a
 * list prefixed by a one-byte length. gbbze computes and caches the lengths that xtjod writes, so
 * it must be called first. Equality covers the versions plus the flags derived from the handshake
 * type.
 */
using System;
namespace galnovex
{
	internal class prpsh : qiird, IEquatable<prpsh>
	{
		private const ushort supportedVersionsExtensionType = 43;

		private const int minLength = 2;

		private const int maxLength = 254;

		[twiit]
		private ajaat<wiwjy> versions;

		private ushort extensionLength;

		private int listLength;

		[twiit]
		private static Func<teddo, wiwjy> versionReader = readVersion;

		public ajaat<wiwjy> ProtocolVersions => versions;

		public wiwjy nunva => versions.mqczr;

		public bool fdkwh => brzor == zutnx.qdqfo;

		/// <summary>
		/// True when the handshake type is zutnx.xqjsn and versions reports nlrkw; this selects the
		/// single-version encoding in gbbze and xtjod.
		/// </summary>
		public bool lttuv
		{
			get
			{
				if (brzor == zutnx.xqjsn)
				{
					return versions.nlrkw;
				}
				return false;
			}
		}

		public prpsh(ajaat<wiwjy> supportedVersions, zutnx handshakeType)
			: base((gnrok)supportedVersionsExtensionType, handshakeType)
		{
			if (supportedVersions.uowbn)
			{
				throw new ArgumentNullException("versions");
			}
			versions = supportedVersions;
		}

		public prpsh(twqcv<byte> rawData, zutnx handshakeType)
			: base((gnrok)supportedVersionsExtensionType, rawData, handshakeType)
		{
			readRawData();
		}

		/// <summary>
		/// Reports whether wiwjy.vdfqy is present, checking mqczr directly when nlrkw is set and
		/// otherwise scanning every version.
		/// </summary>
		public bool hmpbf()
		{
			if (versions.nlrkw)
			{
				return versions.mqczr == wiwjy.vdfqy;
			}
			using (ajaat<wiwjy>.pqdbx enumerator = ProtocolVersions.bdawn())
			{
				while (enumerator.MoveNext())
				{
					if (enumerator.Current == wiwjy.vdfqy)
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool Equals(prpsh other)
		{
			if (((ProtocolVersions.Equals(other.ProtocolVersions) && nunva == other.nunva) ? true : false) && fdkwh == other.fdkwh)
			{
				return lttuv == other.lttuv;
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is prpsh)
			{
				return Equals((prpsh)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return (((ProtocolVersions.GetHashCode() * 397) ^ (ushort)nunva) * 397 ^ fdkwh.GetHashCode()) * 397 ^ lttuv.GetHashCode();
		}

		protected override ushort gbbze()
		{
			if (lttuv)
			{
				extensionLength = 2;
			}
			else
			{
				// Each version takes two bytes, plus one byte for the list length, so 3 versions
				// give listLength 6 and extensionLength 7.
				listLength = ProtocolVersions.jusok * 2;
				extensionLength = (ushort)(listLength + 1);
			}
			return extensionLength;
		}

		protected override void xtjod(ddacc writer)
		{
			if (lttuv)
			{
				writer.qisrb(extensionLength);
				writer.qisrb((ushort)versions.mqczr);
				return;
			}
			writer.qisrb(extensionLength);
			// The list length is written as a single byte, unlike the two-byte extension length
			// before it.
			writer.knwvg((byte)listLength);
			using (ajaat<wiwjy>.pqdbx enumerator = versions.bdawn())
			{
				while (enumerator.MoveNext())
				{
					wiwjy version = enumerator.Current;
					writer.qisrb((ushort)version);
				}
			}
		}

		private void readRawData()
		{
			if (brzor == zutnx.xqjsn)
			{
				readSelectedVersion();
			}
			else
			{
				readVersionList();
			}
		}

		private void readVersionList()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// The leading length must be between 2 and 254, and the one-byte versions length
				// must be even; a versions length of 2 takes the single readVersion path, while 0,
				// or 4 and more, go through vjijm.hzxkg.
				short length = reader.ntxgb();
				if (length < 2 || length > 254)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				byte versionsLength = reader.pdokr();
				if (isOdd(versionsLength))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				int count = versionsLength / 2;
				versions = ((count != 1) ? (ajaat<wiwjy>)vjijm.hzxkg(reader, versionReader, count) : (ajaat<wiwjy>)readVersion(reader));
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static wiwjy readVersion(teddo reader)
		{
			return (wiwjy)reader.iefhy();
		}

		private static bool isOdd(byte value)
		{
			return value % 2 != 0;
		}

		private void readSelectedVersion()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// Reads the same bounded leading length, then exactly one version, with no list
				// length and no vjijm.afyuv check.
				short length = reader.ntxgb();
				if (length < 2 || length > 254)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				versions = (wiwjy)reader.iefhy();
			}
		}
	}
}
