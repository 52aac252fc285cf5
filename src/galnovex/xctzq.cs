/*
 * Services a TLS 1.3 handshake takes from its owner, such as the session state the connection
 * fills in.
 */
namespace galnovex
{
	internal class xctzq
	{
		private rhmoy<fbflw> sessionState;

		public xctzq()
		{
			sessionState = rhmoy<fbflw>.tlfzp;
		}

		/// <summary>
		/// A new empty instance, for states that have no settings yet.
		/// </summary>
		public static xctzq lblcq
		{
			get { return new xctzq(); }
		}

		/// <summary>
		/// The session state of the connection; empty until one is set.
		/// </summary>
		public rhmoy<fbflw> jwzik
		{
			get { return sessionState; }
			set { sessionState = value; }
		}

		/// <summary>
		/// Drops the reference to the session state, which belongs to the owner and is not disposed
		/// here.
		/// </summary>
		public void qioci()
		{
			sessionState = rhmoy<fbflw>.tlfzp;
		}
	}
}
