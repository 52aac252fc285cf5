/*
 * Serializes any outgoing handshake message with the serializer chosen by the message type in its
 * header. The ten types named in the switch are looked up once in the constructor and kept in
 * fields. Every other type is looked up in the dictionary on each call.
 */
using System;
using System.Collections.Generic;

namespace galnovex
{
	internal class ithdf : dhicd
	{
		private readonly Dictionary<zutnx, dhicd> serializers;

		private readonly dhicd certificateRequestSerializer;

		private readonly dhicd certificateSerializer;

		private readonly dhicd certificateVerifySerializer;

		private readonly dhicd clientHelloSerializer;

		private readonly dhicd encryptedExtensionsSerializer;

		private readonly dhicd endOfEarlyDataSerializer;

		private readonly dhicd finishedSerializer;

		private readonly dhicd keyUpdateSerializer;

		private readonly dhicd newSessionTicketSerializer;

		private readonly dhicd serverHelloSerializer;

		public ithdf(Dictionary<zutnx, dhicd> serializers)
		{
			// The dictionary must hold entries for all ten cached types. A missing entry throws
			// KeyNotFoundException here, during construction, rather than on first use.
			this.serializers = serializers;
			this.certificateRequestSerializer = this.serializers[zutnx.mpvzw];
			this.certificateSerializer = this.serializers[zutnx.mitwd];
			this.certificateVerifySerializer = this.serializers[zutnx.nafnd];
			this.clientHelloSerializer = this.serializers[zutnx.qdqfo];
			this.encryptedExtensionsSerializer = this.serializers[zutnx.voxnn];
			this.endOfEarlyDataSerializer = this.serializers[zutnx.ojphf];
			this.finishedSerializer = this.serializers[zutnx.avyph];
			this.keyUpdateSerializer = this.serializers[zutnx.eymap];
			this.newSessionTicketSerializer = this.serializers[zutnx.wizja];
			this.serverHelloSerializer = this.serializers[zutnx.xqjsn];
		}

		public twqcv<byte> rkwzg(ekxze message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("messsage");
			}
			// Messages flagged by IsPseudoMessage, such as the internal signal messages, are never sent on
			// the wire and are rejected here.
			if (message.IsPseudoMessage)
			{
				throw new ArgumentException("message");
			}
			// Dispatch follows the type stored in the header (onaag.zatrk), not the message's
			// runtime class. A serializer built on mhjfo checks the class itself and rejects any
			// mismatch.
			switch (message.onaag.zatrk)
			{
			case zutnx.qdqfo:
				return this.clientHelloSerializer.rkwzg(message);
			case zutnx.xqjsn:
				return this.serverHelloSerializer.rkwzg(message);
			case zutnx.wizja:
				return this.newSessionTicketSerializer.rkwzg(message);
			case zutnx.ojphf:
				return this.endOfEarlyDataSerializer.rkwzg(message);
			case zutnx.voxnn:
				return this.encryptedExtensionsSerializer.rkwzg(message);
			case zutnx.mitwd:
				return this.certificateSerializer.rkwzg(message);
			case zutnx.mpvzw:
				return this.certificateRequestSerializer.rkwzg(message);
			case zutnx.nafnd:
				return this.certificateVerifySerializer.rkwzg(message);
			case zutnx.avyph:
				return this.finishedSerializer.rkwzg(message);
			case zutnx.eymap:
				return this.keyUpdateSerializer.rkwzg(message);
			default:
				// A type with no dictionary entry throws KeyNotFoundException from the indexer.
				return this.serializers[message.onaag.zatrk].rkwzg(message);
			}
		}
	}
}
