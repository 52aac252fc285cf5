/*
 * The outcome of a handshake state handling one message: the state to move to (qjdqw) and the
 * handshake messages that state wants sent (uvdjc), in order. The step id (gvwpk) and the secret
 * the connection writes under from then on (jcalu) are read from the target state.
 */
using System;

namespace galnovex
{
	internal sealed class lygyn
	{
		private readonly jsmof state;

		private readonly ajaat<qcgpq> messages;

		/// <summary>
		/// Moves to state and sends nothing.
		/// </summary>
		public lygyn(jsmof state)
			: this(state, zeayk.dbkll<qcgpq>())
		{
		}

		/// <summary>
		/// Moves to state and sends one plaintext message.
		/// </summary>
		public lygyn(jsmof state, ekxze message)
			: this(state, new qcgpq(message, rhmoy<vnjnr>.tlfzp, false, false))
		{
		}

		public lygyn(jsmof state, ajaat<qcgpq> messages)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			this.state = state;
			this.messages = messages;
		}

		/// <summary>
		/// The state to move to.
		/// </summary>
		public jsmof qjdqw
		{
			get { return state; }
		}

		/// <summary>
		/// The handshake messages to send.
		/// </summary>
		public ajaat<qcgpq> uvdjc
		{
			get { return messages; }
		}

		/// <summary>
		/// The step of the state to move to.
		/// </summary>
		public zfcqq gvwpk
		{
			get { return state.vahxv; }
		}

		/// <summary>
		/// The current secret of the state to move to.
		/// </summary>
		public rhmoy<vnjnr> jcalu
		{
			get { return state.kzpir; }
		}
	}
}
