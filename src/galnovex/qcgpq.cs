/*
 * One handshake message to send, with the secret it is to be protected under (brqny, none for a
 * plaintext message) and two flags saying whether the message updates the transcript. The send
 * step takes the secret over with bqybn before handing the message to the channel, and the record
 * layer disposes the item once the record has been written. The message itself belongs to the
 * handshake state that recorded it, so disposing the item leaves it alone.
 */
using System;

namespace galnovex
{
	internal sealed class qcgpq : IDisposable
	{
		private readonly ekxze message;

		private rhmoy<vnjnr> secret;

		private readonly bool updateTranscript;

		private readonly bool needUpdateTranscript;

		private bool disposed;

		public qcgpq(ekxze message, rhmoy<vnjnr> secret, bool updateTranscript, bool needUpdateTranscript)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			this.message = message;
			this.secret = secret;
			this.updateTranscript = updateTranscript;
			this.needUpdateTranscript = needUpdateTranscript;
		}

		/// <summary>
		/// The message to send.
		/// </summary>
		public ekxze urznc
		{
			get { return message; }
		}

		/// <summary>
		/// The secret the message is protected under; none once bqybn has handed it over.
		/// </summary>
		public rhmoy<vnjnr> brqny
		{
			get { return secret; }
		}

		/// <summary>
		/// Hands the secret over to whoever read brqny: the item no longer holds it, so disposing
		/// the item afterwards leaves the secret alone.
		/// </summary>
		public void bqybn()
		{
			secret = rhmoy<vnjnr>.tlfzp;
		}

		/// <summary>
		/// Releases the secret still held, if bqybn has not handed it over.
		/// </summary>
		public void Dispose()
		{
			if (disposed)
			{
				return;
			}
			disposed = true;
			if (secret.HasValue)
			{
				secret.Value().Dispose();
				secret = rhmoy<vnjnr>.tlfzp;
			}
		}

		public override string ToString()
		{
			return message.ToString();
		}
	}
}
