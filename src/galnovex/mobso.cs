/*
 * Top-level deserializer for handshake messages of any type. The framing inherited from pqxus
 * reads the header and the complete body, then mupqu hands the body reader to the deserializer
 * registered for the header's type. The ten types named in the switch are resolved from the
 * dictionary once in the constructor and stored in fields. All other types are looked up on each
 * call.
 */
using System;
using System.Collections.Generic;

namespace galnovex
{
	internal class mobso : pqxus<ekxze>
	{
		private readonly Dictionary<zutnx, tiyya> deserializers;

		private readonly tiyya certificateDeserializer;

		private readonly tiyya certificateRequestDeserializer;

		private readonly tiyya certificateVerifyDeserializer;

		private readonly tiyya clientHelloDeserializer;

		private readonly tiyya encryptedExtensionsDeserializer;

		private readonly tiyya endOfEarlyDataDeserializer;

		private readonly tiyya newSessionTicketDeserializer;

		private readonly tiyya keyUpdateDeserializer;

		private readonly tiyya serverHelloDeserializer;

		private readonly tiyya finishedDeserializer;

		public mobso(Dictionary<zutnx, tiyya> deserializers, pidtv extensionMessagesRules, mdwyw bigEndianReaderPool) : base(extensionMessagesRules, bigEndianReaderPool)
		{
			// The dictionary must be non-null and must contain all ten cached types. Otherwise
			// construction throws ArgumentNullException or KeyNotFoundException.
			if (deserializers == null)
			{
				throw new ArgumentNullException("deserializers");
			}
			this.deserializers = deserializers;
			this.certificateDeserializer = this.deserializers[zutnx.mitwd];
			this.certificateRequestDeserializer = this.deserializers[zutnx.mpvzw];
			this.certificateVerifyDeserializer = this.deserializers[zutnx.nafnd];
			this.clientHelloDeserializer = this.deserializers[zutnx.qdqfo];
			this.encryptedExtensionsDeserializer = this.deserializers[zutnx.voxnn];
			this.endOfEarlyDataDeserializer = this.deserializers[zutnx.ojphf];
			this.keyUpdateDeserializer = this.deserializers[zutnx.eymap];
			this.newSessionTicketDeserializer = this.deserializers[zutnx.wizja];
			this.serverHelloDeserializer = this.deserializers[zutnx.xqjsn];
			this.finishedDeserializer = this.deserializers[zutnx.avyph];
		}

		protected override ekxze mupqu(teddo reader, dqgwr header)
		{
			// Each target is reached through cmuwc. For a pqxus-based target, cmuwc null-checks
			// its arguments and runs that class's own mupqu on this same body reader.
			switch (header.zatrk)
			{
			case zutnx.qdqfo:
				return this.clientHelloDeserializer.cmuwc(reader, header);
			case zutnx.xqjsn:
				return this.serverHelloDeserializer.cmuwc(reader, header);
			case zutnx.wizja:
				return this.newSessionTicketDeserializer.cmuwc(reader, header);
			case zutnx.ojphf:
				return this.endOfEarlyDataDeserializer.cmuwc(reader, header);
			case zutnx.voxnn:
				return this.encryptedExtensionsDeserializer.cmuwc(reader, header);
			case zutnx.mitwd:
				return this.certificateDeserializer.cmuwc(reader, header);
			case zutnx.mpvzw:
				return this.certificateRequestDeserializer.cmuwc(reader, header);
			case zutnx.nafnd:
				return this.certificateVerifyDeserializer.cmuwc(reader, header);
			case zutnx.avyph:
				return this.finishedDeserializer.cmuwc(reader, header);
			case zutnx.eymap:
				return this.keyUpdateDeserializer.cmuwc(reader, header);
			default:
				// A header type with no dictionary entry throws KeyNotFoundException from the
				// indexer.
				return this.deserializers[header.zatrk].cmuwc(reader, header);
			}
		}
	}
}
