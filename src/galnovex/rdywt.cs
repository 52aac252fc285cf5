/*
 * The certificate chains of a connection: on a server the client's chain (odbwn) and its own
 * (xiwba); the client states put the server's chain first. Either may be absent; lueqv has
 * neither.
 */
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class rdywt
	{
		/// <summary>
		/// No chain on either side.
		/// </summary>
		public static readonly rdywt lueqv = new rdywt(rhmoy<CertificateChain>.tlfzp, rhmoy<CertificateChain>.tlfzp);

		public rdywt(rhmoy<CertificateChain> clientChain, rhmoy<CertificateChain> serverChain)
		{
			this.odbwn = clientChain;
			this.xiwba = serverChain;
		}

		/// <summary>
		/// The client's certificate chain.
		/// </summary>
		public rhmoy<CertificateChain> odbwn { get; private set; }

		/// <summary>
		/// The server's certificate chain.
		/// </summary>
		public rhmoy<CertificateChain> xiwba { get; private set; }
	}
}
