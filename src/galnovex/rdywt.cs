/*
 * The certificate chains of a connection: this side's own chain (odbwn) and the peer's chain
 * (xiwba), either of which may be absent. lueqv has neither.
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

		public rdywt(rhmoy<CertificateChain> localChain, rhmoy<CertificateChain> remoteChain)
		{
			this.odbwn = localChain;
			this.xiwba = remoteChain;
		}

		/// <summary>
		/// This side's own certificate chain.
		/// </summary>
		public rhmoy<CertificateChain> odbwn { get; private set; }

		/// <summary>
		/// The peer's certificate chain.
		/// </summary>
		public rhmoy<CertificateChain> xiwba { get; private set; }
	}
}
