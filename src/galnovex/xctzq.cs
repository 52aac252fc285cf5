/*
 * Services a TLS 1.3 handshake takes from its owner, such as the certificate provider and the
 * session state the connection fills in.
 */
namespace galnovex
{
	internal class xctzq
	{
		private fzgyy certificateProvider;

		private hqhmq certificateService;

		private onntf certificateCallbacks;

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
		/// Called with the certificate choice for a requested server name.
		/// </summary>
		public fzgyy oxxhz
		{
			get { return certificateProvider; }
			set { certificateProvider = value; }
		}

		/// <summary>
		/// Builds, signs and verifies the certificates of the handshake.
		/// </summary>
		public hqhmq dtgnx
		{
			get { return certificateService; }
			set { certificateService = value; }
		}

		/// <summary>
		/// The certificate callbacks of the connection's parameters (chain choice, client
		/// certificate request and verdict).
		/// </summary>
		public onntf iqlme
		{
			get { return certificateCallbacks; }
			set { certificateCallbacks = value; }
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
		/// Drops the references to the certificate provider and the session state, which belong to
		/// the owner and are not disposed here.
		/// </summary>
		public void qioci()
		{
			certificateProvider = null;
			certificateService = null;
			certificateCallbacks = null;
			sessionState = rhmoy<fbflw>.tlfzp;
		}
	}
}
