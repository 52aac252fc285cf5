/*
 * Handshake data that all wvnxt states of one connection share by reference: recorded messages,
 * key-schedule secrets, certificate chains, hello messages, the state stack, the logger and the
 * cached summary.
 */
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using System.Collections.Generic;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class zmcix
	{
		public rhmoy<vnjnr> oaval;

		public List<yuivj> ohzug;

		public IDictionary<KeyScheduleType, vnjnr> ylggi;

		public ziuqi<sivge> tduya;

		public rhmoy<zqoqt> ubvhk;

		public rhmoy<CertificateChain> nqkvw;

		public rhmoy<CertificateChain> ymdwz;

		public bool fnhwn;

		public onnoh vsooy;

		public efvwe lavdq;

		public rhmoy<jklav> kyuus;

		public rhmoy<jklav> axypr;

		public rhmoy<npdwn> zoxhl;

		public rhmoy<npdwn> ogzmb;

		/// <summary>
		/// Count of messages of type avyph recorded in the transcript, which never goes above two.
		/// </summary>
		public int mehbp;

		public lmfev oouwj;

		public Stack<jsmof> yitfc;

		public int? vydxz;
	}
}
