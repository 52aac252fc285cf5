/*
 * Base for handshake extensions. Each instance has a type, a message type, and either raw bytes
 * from the peer or fields that a subclass serializes itself. qqgkj writes the 16-bit type and then
 * the body: raw bytes are copied as they are, otherwise the subclass sizes the body with gbbze and
 * writes it with xtjod. ywapw maps a type code to the subclass that parses raw bytes, and tjcix
 * uses it to turn a built instance into a raw-backed one.
 */
using System;

namespace galnovex
{
	internal abstract class qiird : IEquatable<qiird>
	{
		public const ushort ghryh = 4;
		private ushort? cachedLength;
		private twqcv<byte> rawData;
		private gnrok extensionType;
		private zutnx messageType;

		public gnrok mgmcj
		{
			get
			{
				return extensionType;
			}
		}

		public bool upxkh
		{
			get
			{
				return ryxku.fuijb(extensionType);
			}
		}

		public twqcv<byte> nenkz
		{
			get
			{
				return rawData;
			}
		}

		public virtual bool sscfl
		{
			get
			{
				return true;
			}
		}

		public ushort aooxl()
		{
			ushort? num = cachedLength;
			ushort length;
			if (!num.HasValue)
			{
				// The length is computed on the first call through ocomz (by default 4 plus gbbze)
				// and cached for later calls.
				length = (cachedLength = ocomz()).GetValueOrDefault();
				return length;
			}
			return num.GetValueOrDefault();
		}

		public zutnx brzor
		{
			get
			{
				return messageType;
			}
		}

		protected qiird(gnrok type, zutnx messageType)
		{
			extensionType = type;
			this.messageType = messageType;
		}

		protected qiird(gnrok type, twqcv<byte> data, zutnx messageType)
		{
			extensionType = type;
			rawData = data;
			this.messageType = messageType;
			// Raw data already begins with its 16-bit body length, so only the 2-byte type is
			// added: 6 raw bytes give a length of 8.
			cachedLength = (ushort)(2 + data.Length);
		}

		protected qiird(gnrok type, zutnx messageType, ushort bodyLength)
			: this(type, bodyLength)
		{
			this.messageType = messageType;
		}

		protected qiird(gnrok type, ushort bodyLength)
		{
			extensionType = type;
			// The 4 covers the 2-byte type and the 2-byte length field that precede the body.
			cachedLength = (ushort)(4 + bodyLength);
			messageType = zutnx.oqqzw;
		}

		public void qqgkj(ddacc packetStream)
		{
			if (packetStream == null)
			{
				throw new ArgumentNullException("packetStream");
			}
			// When sscfl is false nothing is written, not even the type.
			if (sscfl)
			{
				hnusc(packetStream);
				WriteBody(packetStream);
			}
		}

		public void hnusc(ddacc packetStream)
		{
			packetStream.qisrb((ushort)extensionType);
		}

		public qiird tjcix()
		{
			if (rawData.uvgli && sscfl)
			{
				using (ddacc stream = rfrkf.EmptyByteStream.zvdwn())
				{
					WriteBody(stream);
					// Serializes the body and reparses it through the factory, so the result is
					// raw-backed; raw-backed instances, and instances where sscfl is false, are
					// returned unchanged.
					return ywapw(extensionType, stream.vgtka(), messageType);
				}
			}
			return this;
		}

		public bool Equals(qiird other)
		{
			if (mgmcj == other.mgmcj)
			{
				// Matches on type and raw bytes only; subclasses add their own field-based Equals
				// overloads.
				return rawData.Equals(other.rawData);
			}
			return false;
		}

		public TExtension ecnzz<TExtension>() where TExtension : qiird
		{
			return this as TExtension;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			qiird other = obj as qiird;
			return other != null && Equals(other);
		}

		public override int GetHashCode()
		{
			return rawData.GetHashCode() * 397 ^ (ushort)mgmcj;
		}

		public override string ToString()
		{
			return vsbil.qxubk("{0}: data=byte[{1}]", ryxku.jcvkm(mgmcj), nenkz.Length);
		}

		protected abstract ushort gbbze();

		protected abstract void xtjod(ddacc p0);

		protected virtual ushort? ocomz()
		{
			return (ushort)(4 + gbbze());
		}

		private void WriteBody(ddacc stream)
		{
			if (rawData.uvgli)
			{
				// gbbze runs here only if no length is cached; aooxl also runs it through ocomz,
				// and either path prepares the fields that xtjod reads.
				if (!cachedLength.HasValue)
				{
					cachedLength = (ushort)(4 + gbbze());
				}
				xtjod(stream);
			}
			else
			{
				nabgr.zdcua(stream, rawData);
			}
		}

		public static qiird ywapw(gnrok type, twqcv<byte> data, zutnx messageType)
		{
			switch (type)
			{
			case gnrok.ppsye:
				return new uixvz(data, messageType);
			case gnrok.nupbl:
				return new gyuco(data, messageType);
			case gnrok.gbeum:
				return new wjcot(data, messageType);
			case gnrok.ilytr:
				return new arsve(data, messageType);
			case gnrok.poyoi:
				// This type code becomes hotze in qdqfo messages, grxqn when the raw body is at
				// most 4 bytes, and dnzun otherwise.
				if (messageType == zutnx.qdqfo)
				{
					return new hotze(data, messageType);
				}
				if (data.Length <= 4)
				{
					return new grxqn(data, messageType);
				}
				return new dnzun(data, messageType);
			case gnrok.qxqkn:
				return new tionk(data, messageType);
			case gnrok.rlrfh:
				return new cltid(data, messageType);
			case gnrok.sbkss:
				return new yzajj(data, messageType);
			case gnrok.besde:
				return new bqfoe(data, messageType);
			case gnrok.tbrvj:
			case gnrok.aaxza:
				return new najbd(type, data, messageType);
			case gnrok.mvkvg:
				return new swtir(data, messageType);
			case gnrok.vnoen:
				return new prpsh(data, messageType);
			case gnrok.lrthe:
				return new noivd(data, messageType);
			default:
				// Type codes not listed above become ipxkm, which receives the type and the raw
				// data.
				return new ipxkm(type, data, messageType);
			}
		}
	}
}
