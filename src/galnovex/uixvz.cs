/*
 * Models an application-protocol negotiation extension with two forms: a list of names in qdqfo
 * messages, and exactly one selected name otherwise. Raw bytes are read as a 16-bit total length,
 * a 16-bit list length and names each prefixed by one length byte, decoded as UTF-8. The building
 * constructor picks the form from the message type. gbbze encodes the names and sets namesLength,
 * totalLength and encodedNames, which xtjod writes, so it must run first.
 */
using System;
using System.Linq;
using System.Text;
using Rebex;

namespace galnovex
{
	internal class uixvz : qiird, IEquatable<uixvz>
	{
		private ajaat<string> protocolNames;
		private bool isProtocolList;
		private bool isSelectedProtocol;
		private const int MinListLength = 2;
		private const int MaxListLength = 65535;
		private const int MinNameLength = 1;
		private const int MaxNameLength = 255;
		private const string InvalidNameLengthMessage = "AppLayerProtocolNegotiation extension - invalid length of the utf8 encoded protocol name.";
		private const string SingleSelectionMessage = "AppLayerProtocolNegotiation extension - only one selected application protocol is allowed.";
		private ajaat<twqcv<byte>> encodedNames;
		private int namesLength;
		private ushort totalLength;
		private static Func<teddo, string> nameReader = new Func<teddo, string>(ReadName);

		public ajaat<string> wfigg
		{
			get
			{
				return protocolNames;
			}
		}

		public bool aeops
		{
			get
			{
				return isProtocolList;
			}
		}

		public bool hmcff
		{
			get
			{
				return isSelectedProtocol;
			}
		}

		public string jgvbm
		{
			get
			{
				return protocolNames.mqczr;
			}
		}

		public uixvz(ajaat<string> names, zutnx messageType)
			: base(gnrok.ppsye, messageType)
		{
			// A name collection whose uowbn flag is set is refused.
			if (names.uowbn)
			{
				throw new ArgumentException("appProtocolNames");
			}
			protocolNames = names;
			// The two flags are always set as opposites, both here and in both parse paths.
			isProtocolList = (messageType == zutnx.qdqfo);
			isSelectedProtocol = !isProtocolList;
		}

		public uixvz(twqcv<byte> rawData, zutnx messageType)
			: base(gnrok.ppsye, rawData, messageType)
		{
			ParseRawData();
		}

		private void ParseRawData()
		{
			if (brzor == zutnx.qdqfo)
			{
				ParseList();
			}
			else
			{
				ParseSelection();
			}
		}

		public bool Equals(uixvz other)
		{
			if (isProtocolList == other.isProtocolList && isSelectedProtocol == other.isSelectedProtocol)
			{
				return protocolNames.Equals(other.protocolNames);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is uixvz && Equals((uixvz)obj);
		}

		public override int GetHashCode()
		{
			return (Describe().GetHashCode() * 397 ^ isProtocolList.GetHashCode()) * 397 ^ isSelectedProtocol.GetHashCode();
		}

		protected override ushort gbbze()
		{
			// EncodeAndMeasure adds to namesLength as a side effect, so the count restarts at zero
			// on every call.
			namesLength = 0;
			// When lxtoc holds, every name is encoded; otherwise only mqczr is encoded, as a
			// one-element list.
			if (protocolNames.lxtoc)
			{
				twqcv<byte>[] array = new twqcv<byte>[protocolNames.jusok];
				for (int i = 0; i < protocolNames.jusok; i++)
				{
					string name = protocolNames[i];
					array[i] = (twqcv<byte>)EncodeAndMeasure(name);
				}
				encodedNames = (ajaat<twqcv<byte>>)array;
			}
			else
			{
				encodedNames = new ajaat<twqcv<byte>>((twqcv<byte>)EncodeAndMeasure(protocolNames.mqczr));
			}
			// For "h2" and "http/1.1" the names take (2+1)+(8+1)=12 bytes, so totalLength is 14.
			totalLength = (ushort)(namesLength + 2);
			// The computed total goes through the same 2..65535 check that parsing uses.
			CheckListLength(totalLength);
			return totalLength;
		}

		private byte[] EncodeAndMeasure(string name)
		{
			byte[] array = EncodeName(name);
			CheckNameLength(array.Length);
			// Each name also takes one length byte.
			namesLength += array.Length + 1;
			return array;
		}

		protected override void xtjod(ddacc stream)
		{
			stream.qisrb(totalLength);
			stream.qisrb((ushort)namesLength);
			using (ajaat<twqcv<byte>>.pqdbx enumerator = encodedNames.bdawn())
			{
				while (enumerator.MoveNext())
				{
					twqcv<byte> current = enumerator.Current;
					// The length fits in one byte because CheckNameLength capped every name at 255
					// bytes.
					stream.knwvg((byte)current.Length);
					nabgr.zdcua(stream, current);
				}
			}
		}

		public override string ToString()
		{
			string description = Describe();
			if (hmcff)
			{
				return vsbil.yaxws("SelectedProtocol: {0}", jgvbm);
			}
			return vsbil.yaxws("Protocols: {0}", description);
		}

		private void ParseSelection()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				CheckListLength(reader.iefhy());
				ushort length = reader.iefhy();
				twqcv<string> names = ReadNames(reader, length);
				// A selection must decode to exactly one name; zero names or several throw rhhcr
				// rather than ntqwj.
				if (names.Length != 1)
				{
					throw new rhhcr("AppLayerProtocolNegotiation extension - only one selected application protocol is allowed.");
				}
				protocolNames = (ajaat<string>)names.kxvrv();
				isProtocolList = false;
				isSelectedProtocol = true;
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static string DecodeName(byte[] data)
		{
			return EncodingTools.UTF8.GetString(data);
		}

		private void ParseList()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				CheckListLength(reader.iefhy());
				ushort length = reader.iefhy();
				protocolNames = (ajaat<string>)ReadNames(reader, length).bavyf();
				isProtocolList = true;
				isSelectedProtocol = false;
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static twqcv<string> ReadNames(teddo reader, int length)
		{
			return vjijm.onmbl<string>(reader, nameReader, length);
		}

		private static string ReadName(teddo reader)
		{
			// The one-byte prefix limits a name to 255 bytes, and CheckNameLength rejects zero.
			byte length = reader.pdokr();
			CheckNameLength(length);
			return DecodeName(reader.lwyaf(length));
		}

		private string Describe()
		{
			if (hmcff)
			{
				return jgvbm;
			}
			// The list form puts one name per line using AppendLine, so the text ends with a line
			// break; GetHashCode and ToString use this text.
			return Enumerable.Aggregate(wfigg, new StringBuilder(), (StringBuilder builder, string name) => builder.AppendLine(name)).ToString();
		}

		private static void CheckListLength(int length)
		{
			// Used both for a parsed total length and for the total that gbbze computes.
			if (length < 2 || length > 65535)
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
		}

		private static byte[] EncodeName(string name)
		{
			return EncodingTools.UTF8.GetBytes(name);
		}

		private static void CheckNameLength(int length)
		{
			// The bounds count UTF-8 bytes, not characters: 100 two-byte characters make 200 bytes
			// and pass.
			if (length < 1 || length > 255)
			{
				throw new ntqwj("AppLayerProtocolNegotiation extension - invalid length of the utf8 encoded protocol name.");
			}
		}
	}
}
