/*
 * Base for handshake message deserializers, covering framing, extension parsing and typed reads.
 * dymcc splits off the 4-byte header (one type byte and a three-byte length), or a caller supplies
 * the header. ReadMessage then waits for the whole body, parses it with the subclass's mupqu on a
 * pooled reader, and records the raw bytes. Results are buvtq values that pair an optional header
 * or message with leftover bytes.
 */
using Rebex.Net.Tls13.AlertProtocol;
using System;

namespace galnovex
{
	internal abstract class pqxus<T0> : tiyya where T0 : ekxze
	{
		private const string InvalidExtensionsLength = "Deserializer - invalid length of the extensions.";

		protected const string cawcj = "Deserializer - unexpected extension in message. {0}";

		private readonly pidtv extensionMessagesRules;

		private readonly mdwyw bigEndianReaderPool;

		protected pqxus(pidtv extensionMessagesRules, mdwyw bigEndianReaderPool)
		{
			if (extensionMessagesRules == null)
			{
				throw new ArgumentNullException("extensionMessagesRules");
			}
			if (bigEndianReaderPool == null)
			{
				throw new ArgumentNullException("bigEndianReaderPool");
			}
			this.extensionMessagesRules = extensionMessagesRules;
			this.bigEndianReaderPool = bigEndianReaderPool;
		}

		public pidtv abrcx
		{
			get
			{
				return this.extensionMessagesRules;
			}
		}

		protected abstract T0 mupqu(teddo reader, dqgwr header);

		public buvtq<TMessage> wvjhw<TMessage>(twqcv<byte> data) where TMessage : ekxze
		{
			buvtq<ekxze> result = this.dymcc(data);
			return new buvtq<TMessage>(dkjoo.edrlu<ekxze, TMessage>(result.kjapi, message => (TMessage)message), result.izraf);
		}

		/// <summary>
		/// Reads the header first. With no header, the message part is dropped and only the
		/// leftover bytes return. Otherwise the body is read from the same reader.
		/// </summary>
		public virtual buvtq<ekxze> dymcc(twqcv<byte> data)
		{
			buvtq<ekxze> result;
			using (teddo reader = this.bigEndianReaderPool.skiba(data))
			{
				buvtq<ekxze> headerResult = this.tkyia(reader);
				result = (headerResult.iuwbv.HasValue ? this.rvpqy(reader, headerResult.iuwbv.Value()) : pqxus<T0>.DropMessage(headerResult));
			}
			return result;
		}

		/// <summary>
		/// For when the header is already known. data must still start with the 4 header bytes,
		/// because ReadMessage skips them.
		/// </summary>
		public virtual buvtq<ekxze> wsfmk(twqcv<byte> data, dqgwr header)
		{
			if (header == null)
			{
				throw new ArgumentNullException("header");
			}
			buvtq<ekxze> result;
			using (teddo reader = this.bigEndianReaderPool.skiba(data))
			{
				result = this.ReadMessage(reader, header);
			}
			return result;
		}

		public virtual buvtq<ekxze> rvpqy(teddo rawData, dqgwr header)
		{
			if (rawData == null)
			{
				throw new ArgumentNullException("rawData");
			}
			return this.ReadMessage(rawData, header);
		}

		public buvtq<TMessage> qwchi<TMessage>(teddo rawData, dqgwr header) where TMessage : ekxze
		{
			buvtq<ekxze> result = this.rvpqy(rawData, header);
			return new buvtq<TMessage>(dkjoo.edrlu<ekxze, TMessage>(result.kjapi, message => (TMessage)message), result.izraf);
		}

		public virtual buvtq<ekxze> qpejf(twqcv<byte> data)
		{
			buvtq<ekxze> result;
			using (teddo reader = this.bigEndianReaderPool.skiba(data))
			{
				result = this.tkyia(reader);
			}
			return result;
		}

		public virtual buvtq<ekxze> uqhfg(teddo rawData)
		{
			return this.tkyia(rawData);
		}

		/// <summary>
		/// Parses a body directly with mupqu, with no framing or size check. mobso reaches per-type
		/// deserializers through this method.
		/// </summary>
		public virtual ekxze cmuwc(teddo rawData, dqgwr header)
		{
			if (rawData == null)
			{
				throw new ArgumentNullException("rawData");
			}
			if (header == null)
			{
				throw new ArgumentNullException("header");
			}
			return this.mupqu(rawData, header);
		}

		protected virtual buvtq<ekxze> tkyia(teddo reader)
		{
			// Fewer than 4 bytes cannot hold a header, so the result has no header and carries the
			// rest as leftover.
			if (reader.eyniv < 4)
			{
				twqcv<byte> rest = vjijm.hjrkq(reader);
				return new buvtq<ekxze>(rhmoy<dqgwr>.tlfzp, rest);
			}
			byte messageType = reader.pdokr();
			hmjek length = vjijm.ehduy(reader);
			dqgwr header = new dqgwr((zutnx)messageType, length);
			// Rewinds over the type byte and the three length bytes, so the remainder and a later
			// ReadMessage both start at the header.
			reader.aqqzp -= 4;
			twqcv<byte> remaining = vjijm.hjrkq(reader);
			return new buvtq<ekxze>(header, remaining);
		}

		/// <summary>
		/// Reads a 2-byte block length, then entries each made of a 2-byte type, a 2-byte length
		/// and that many bytes. position counts the bytes used inside the block, and any overrun of
		/// the declared total throws ntqwj.
		/// </summary>
		protected virtual vtijz mjjqz(teddo reader, dqgwr header)
		{
			if (vjijm.afyuv(reader))
			{
				return zyngk.btdla;
			}
			ushort extensionsLength = reader.iefhy();
			if (extensionsLength > reader.eyniv)
			{
				throw new ntqwj(InvalidExtensionsLength);
			}
			int position = 0;
			zyngk extensions = zyngk.hmyer();
			while (position < (int)extensionsLength)
			{
				// Example: with a total of 9 and one entry of length 5, position goes 0 to 4 and
				// then to 9, which ends the loop. A length of 6 would reach 10 and throw.
				position += 4;
				if (position > (int)extensionsLength)
				{
					throw new ntqwj(InvalidExtensionsLength);
				}
				gnrok extensionType = (gnrok)reader.iefhy();
				// Headers of type xmrct are not involved here. Headers of type xqjsn skip this
				// check; ppawh checks them after parsing, when GetRequestedProtocolVersion has no
				// value.
				if (header.zatrk != zutnx.xqjsn && !this.abrcx.atgmz(header, extensionType))
				{
					throw new rhhcr(vsbil.yaxws(cawcj, extensionType));
				}
				ushort extensionLength = reader.iefhy();
				position += (int)extensionLength;
				if (position > (int)extensionsLength)
				{
					throw new ntqwj(InvalidExtensionsLength);
				}
				// Steps back over the length field, so the payload given to qiird.ywapw is that
				// 2-byte length plus the body: 2 + extensionLength bytes.
				reader.aqqzp -= 2;
				twqcv<byte> payload = reader.ftmwo(2 + (int)extensionLength);
				qiird extension = qiird.ywapw(extensionType, payload, header.zatrk);
				extensions.detsy(extension);
			}
			return extensions;
		}

		private static buvtq<ekxze> DropMessage(buvtq<ekxze> result)
		{
			return new buvtq<ekxze>(rhmoy<ekxze>.tlfzp, result.izraf);
		}

		private buvtq<ekxze> ReadMessage(teddo reader, dqgwr header)
		{
			int startPosition = reader.aqqzp;
			int bodyStart = reader.aqqzp + 4;
			// When the body is incomplete and oqjdt is unset, the result is the header with all
			// remaining bytes and no message. When oqjdt is set, an incomplete body throws lwldr.
			if (reader.eyniv - bodyStart < (int)header.rbqmt)
			{
				if (header.oqjdt)
				{
					throw new lwldr("Handshake messages MUST NOT span key changes.", new ztsuh(nalwt.poqsc, AlertDescription.psaep));
				}
				return new buvtq<ekxze>(header, vjijm.hjrkq(reader));
			}
			else
			{
				twqcv<byte> rawData = vjijm.bdsxi(reader, 4, (int)header.rbqmt);
				T0 message;
				using (teddo bodyReader = this.bigEndianReaderPool.skiba(rawData))
				{
					message = this.mupqu(bodyReader, header);
				}
				// Example: an rbqmt of 10 gives a messageLength of 14. odkjo receives those 14
				// bytes from startPosition, header included, and the leftover is what sidfu
				// returns past them.
				int messageLength = (int)header.rbqmt + 4;
				message.odkjo = reader.wncdr().Slice(startPosition, messageLength);
				return new buvtq<ekxze>(message, vjijm.sidfu(reader, messageLength));
			}
		}
	}
}
