/*
 * Handles client-side TLS 1.3 traffic after the handshake: new session tickets, certificate
 * requests from the server, and key updates started by either side. Each override chains its steps
 * through weexc.ounbe and weexc.ynenz, passing each step's result to the next, and packs the
 * outcome into a lygyn that may carry outgoing qcgpq entries. The field kzpir holds the current
 * key material and is shared by all paths. Session tickets and certificate requests read it, and
 * every key update replaces it, so the order of these steps decides which keys later messages use.
 * Resumption tickets and the accepted client certificate are written into the shared
 * connectionInfo.
 */
namespace galnovex
{
	using System;
	using System.Collections.Generic;

	internal class nwprw : wvnxt
	{
		private const string PostHandshakeAuthNotAllowedMessage = "Post-Handshake Authentication is not allowed. ClientHello does not contain post_handshake_auth extension.";
		private readonly hqhmq certificateService;
		private readonly zqplk clientVerifyFinishedDataService;
		private readonly ueaut keyScheduleService;
		private readonly cdokd pskSessionTicketService;
		/// <summary>
		/// Shared connection record. The session ticket result goes into oubef and client
		/// certificate data into hkphi.
		/// </summary>
		private readonly fbflw connectionInfo;

		public nwprw(aegoi p0, wvnxt p1, dhicd p2, ueaut p3, hqhmq p4, zqplk p5, cdokd p6, fbflw p7)
			: base(p0, p2, p1, zfcqq.lvsbt)
		{
			// Checks run from p3 to p7, so the first null dependency names the exception. p0 to p2
			// go to the base constructor.
			if (p3 == null)
			{
				throw new System.ArgumentNullException("keyScheduleService");
			}
			if (p4 == null)
			{
				throw new System.ArgumentNullException("certificateService");
			}
			if (p5 == null)
			{
				throw new System.ArgumentNullException("clientVerifyFinishedDataService");
			}
			if (p6 == null)
			{
				throw new System.ArgumentNullException("pskSessionTicketService");
			}
			if (p7 == null)
			{
				throw new System.ArgumentNullException("tlsConnectionInfo");
			}
			this.keyScheduleService = p3;
			this.certificateService = p4;
			this.clientVerifyFinishedDataService = p5;
			this.pskSessionTicketService = p6;
			this.connectionInfo = p7;
		}

		protected override enxxq<lygyn> fjokx(fdfkn p0)
		{
			// The ticket message passes through yelwm first and then becomes resumption state. The
			// result carries no outgoing entries.
			return weexc.ounbe<ekxze, zqoqt, lygyn>(
				this.yelwm(p0),
				x => this.ProcessNewSessionTicket(p0),
				(x, y) => new lygyn((jsmof)this));
		}

		protected override enxxq<lygyn> wpged(xnlnt p0)
		{
			// a is created before the chain and disposed in the finally block, so it covers the
			// certificate and finished steps that receive it.
			prtjh a = rzqfj.Value().ihxor();
			try
			{
				// The post_handshake_auth check (luguo) comes first. Only then is the request
				// given to gbidb.sjfum, gbidb.opddg and yelwm.
				var allowed = weexc.ounbe(
					this.CheckPostHandshakeAuthAllowed(),
					x => gbidb.sjfum(p0),
					(x, y) => new xfidr<njvcl, njvcl>(x, y));
				var checkedRequest = weexc.ounbe(
					allowed,
					x => gbidb.opddg(p0),
					(x, y) => new gjemc<xfidr<njvcl, njvcl>, njvcl>(x, y));
				var processed = weexc.ounbe(
					checkedRequest,
					x => this.yelwm(p0),
					(x, y) => new hjggn<gjemc<xfidr<njvcl, njvcl>, njvcl>, ekxze>(x, y));
				// One empty list is created here and handed to gbidb.iiqja and gbidb.faoel. At the
				// end it is turned into an array, so whatever those steps add becomes the outgoing
				// entries.
				var withMessages = weexc.ynenz(
					processed,
					x => new tfqno<hjggn<gjemc<xfidr<njvcl, njvcl>, njvcl>, ekxze>, List<qcgpq>>(x, new List<qcgpq>()));
				// kzpir is read at this point, so the certificate and finished steps use the keys
				// that were current when the request arrived.
				var withKeys = weexc.ynenz(
					withMessages,
					x => new uotbu<tfqno<hjggn<gjemc<xfidr<njvcl, njvcl>, njvcl>, ekxze>, List<qcgpq>>, vnjnr>(x, this.kzpir.Value()));
				var withCertificate = weexc.ounbe(
					withKeys,
					x => gbidb.iiqja((rhmoy<xnlnt>)p0, twqcv<Rebex.Security.Certificates.CertificateChain>.nmkwy, x.jodrk, htqxy.nywzf, x.tbkvj.gtolb, this.certificateService, a, this, (twqcv<jhjqd>)onntf.bvwul, (twqcv<jhjqd>)onntf.bvwul, this.uztiw),
					(x, y) => new nhswv<uotbu<tfqno<hjggn<gjemc<xfidr<njvcl, njvcl>, njvcl>, ekxze>, List<qcgpq>>, vnjnr>, rhmoy<Rebex.Security.Certificates.CertificateChain>>(x, y));
				var withFinished = weexc.ounbe(
					withCertificate,
					x => gbidb.faoel(x.rlcxx.tbkvj.gtolb, htqxy.nywzf, new System.Func<qebve, adims, Rebex.Security.Cryptography.HashingAlgorithmId, twqcv<byte>>(this.clientVerifyFinishedDataService.voops), x.rlcxx.jodrk, false, a, this),
					(x, y) => new acizd<nhswv<uotbu<tfqno<hjggn<gjemc<xfidr<njvcl, njvcl>, njvcl>, ekxze>, List<qcgpq>>, vnjnr>, rhmoy<Rebex.Security.Certificates.CertificateChain>>, List<qcgpq>>(x, y));
				// The chain chosen by gbidb.iiqja (zpalw) is recorded before the result is built.
				return weexc.ounbe(
					withFinished,
					x => this.StoreClientCertificate(x.wdbzu.zpalw),
					(x, y) => new lygyn((jsmof)this, (ajaat<qcgpq>)x.wdbzu.rlcxx.tbkvj.gtolb.ToArray()));
			}
			finally
			{
				if (a != null)
				{
					a.Dispose();
				}
			}
		}

		protected override enxxq<lygyn> sxjbz(mzzbc p0)
		{
			// A received update is always accepted, passed through yelwm, then handled. When there
			// is no reply the result gets an empty array; otherwise it gets the single reply
			// entry.
			return weexc.ounbe<uwysn<njvcl, ekxze>, rhmoy<qcgpq>, lygyn>(
				weexc.ounbe<njvcl, ekxze, uwysn<njvcl, ekxze>>(
					AcceptKeyUpdate(p0),
					x => this.yelwm(p0),
					(x, y) => new uwysn<njvcl, ekxze>(x, y)),
				x => this.HandleKeyUpdate(p0),
				(x, y) =>
				{
					ajaat<qcgpq> d;
					if (!y.HasValue)
					{
						d = zeayk.dbkll<qcgpq>();
					}
					else
					{
						d = (ajaat<qcgpq>)y.Value();
					}
					return new lygyn((jsmof)this, d);
				});
		}

		protected override enxxq<lygyn> tycuc(xjkzh p0)
		{
			// Locally triggered update: yelwm runs, then a request carrying fvsgx.extub is written
			// and completed, and only then are the local keys rotated.
			return weexc.ounbe<tfukn<ekxze, mzzbc>, vnjnr, lygyn>(
				weexc.ounbe<ekxze, mzzbc, tfukn<ekxze, mzzbc>>(
					this.yelwm(p0),
					this.OnKeyUpdateTriggered,
					(x, y) => new tfukn<ekxze, mzzbc>(x, y)),
				this.OnKeyUpdateRequestSent,
				this.CreateKeyUpdateResult);
		}

		private enxxq<mzzbc> SendKeyUpdateRequest()
		{
			return weexc.ounbe<jjfjt<mzzbc, ekxze>, ekxze, mzzbc>(
				weexc.ounbe<mzzbc, ekxze, jjfjt<mzzbc, ekxze>>(
					weexc.jelqm<mzzbc>(new mzzbc(fvsgx.extub)),
					this.WriteKeyUpdateRequest,
					(x, y) => new jjfjt<mzzbc, ekxze>(x, y)),
				this.CompleteKeyUpdateRequest,
				(x, y) => x.zyglw);
		}

		private enxxq<vnjnr> UpdateKeysAfterRequest()
		{
			// The value read from efvqa is returned, while kzpir is replaced by the result of
			// jfcnk on that value.
			rhmoy<vnjnr> a = this.efvqa(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.Application);
			vnjnr b = a.Value();
			this.kzpir = (rhmoy<vnjnr>)this.keyScheduleService.jfcnk(b);
			return (enxxq<vnjnr>)b;
		}

		private enxxq<zqoqt> ProcessNewSessionTicket(fdfkn p0)
		{
			cdokd d = this.pskSessionTicketService;
			dblte e = p0.ResumptionInfo();
			rhmoy<vnjnr> a = this.kzpir;
			// This relies on kzpir holding a value, because Value() is called on it directly.
			zqoqt b = d.ivhyy(e, a.Value(), this.zykoh);
			this.connectionInfo.oubef = b;
			return (enxxq<zqoqt>)b;
		}

		private enxxq<njvcl> CheckPostHandshakeAuthAllowed()
		{
			if (!this.luguo)
			{
				// wahgh.kykcu builds the rejection result in place of the success value
				// njvcl.hxcng.
				return (enxxq<njvcl>)wahgh.kykcu("ClientConnectedState/checkPostHandshakeAuthAllowed - Post-Handshake Authentication is not allowed. ClientHello does not contain post_handshake_auth extension.");
			}
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<rhmoy<qcgpq>> HandleKeyUpdate(mzzbc p0)
		{
			// qjtnm equal to fvsgx.extub, the value this class puts into its own requests, leads
			// to a response. Any other value only updates the peer keys and returns rhmoy.tlfzp,
			// which sxjbz turns into an empty array.
			if (p0.qjtnm != fvsgx.extub)
			{
				return (enxxq<rhmoy<qcgpq>>)this.UpdatePeerKeys();
			}
			return weexc.ynenz<qcgpq, rhmoy<qcgpq>>(this.SendKeyUpdateResponse(), new dpcen<qcgpq, rhmoy<qcgpq>>(bwznh.auxjd<qcgpq>));
		}

		private rhmoy<qcgpq> UpdatePeerKeys()
		{
			rhmoy<vnjnr> a = this.efvqa(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.Application);
			vnjnr b = a.Value();
			this.kzpir = (rhmoy<vnjnr>)this.keyScheduleService.uahro(b);
			return rhmoy<qcgpq>.tlfzp;
		}

		private enxxq<qcgpq> SendKeyUpdateResponse()
		{
			// Keys for the reply are obtained first. Then a mzzbc built with default(fvsgx)
			// instead of extub is written and completed. The final qcgpq holds the written message
			// together with the keys passed through xhkkx.
			return weexc.ounbe<ckvdt<lwtap<vnjnr, mzzbc>, ekxze>, ekxze, qcgpq>(
				weexc.ounbe<lwtap<vnjnr, mzzbc>, ekxze, ckvdt<lwtap<vnjnr, mzzbc>, ekxze>>(
					weexc.ynenz<vnjnr, lwtap<vnjnr, mzzbc>>(
						this.UpdateKeysForResponse(),
						x => new lwtap<vnjnr, mzzbc>(x, new mzzbc(default(fvsgx)))),
					this.WriteKeyUpdateResponse,
					(x, y) => new ckvdt<lwtap<vnjnr, mzzbc>, ekxze>(x, y)),
				this.CompleteKeyUpdateResponse,
				(x, y) => new qcgpq(x.ciypx.bzgjj, (rhmoy<vnjnr>)x.ciypx.bgqxo.xhkkx(), true, true));
		}

		private enxxq<vnjnr> UpdateKeysForResponse()
		{
			rhmoy<vnjnr> a = this.efvqa(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.Application);
			// a is read before kzpir is replaced through DeriveNextKeys, so the method returns the
			// value obtained before that replacement.
			this.kzpir = dkjoo.edrlu<vnjnr, vnjnr>(this.kzpir, new rbuys<vnjnr, vnjnr>(this.DeriveNextKeys));
			return (enxxq<vnjnr>)a.Value();
		}

		private static enxxq<njvcl> AcceptKeyUpdate(mzzbc p0)
		{
			// p0 is ignored, so every key update is accepted.
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<njvcl> StoreClientCertificate(rhmoy<Rebex.Security.Certificates.CertificateChain> p0)
		{
			// When no certificate was chosen, nothing is stored and the step still succeeds.
			if (p0.NoValue)
			{
				return (enxxq<njvcl>)njvcl.hxcng;
			}
			Rebex.Security.Certificates.CertificateChain a = p0.Value();
			this.zwaod = (rhmoy<Rebex.Security.Certificates.CertificateChain>)a.isjyy();
			// The new rdywt pairs the stored chain, passed through isjyy once more, with the xiwba
			// value of the previous hkphi (flattened by dkjoo.fvhyb). That earlier value is
			// carried over rather than cleared.
			rdywt b = new rdywt(dkjoo.edrlu<Rebex.Security.Certificates.CertificateChain, Rebex.Security.Certificates.CertificateChain>(this.zwaod, (rbuys<Rebex.Security.Certificates.CertificateChain, Rebex.Security.Certificates.CertificateChain>)((Rebex.Security.Certificates.CertificateChain p1) => p1.isjyy())), dkjoo.fvhyb<Rebex.Security.Certificates.CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>>(this.connectionInfo.hkphi, (rbuys<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>>)((rdywt p2) => p2.xiwba))));
			this.connectionInfo.hkphi = (rhmoy<rdywt>)b;
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<mzzbc> OnKeyUpdateTriggered(ekxze p0)
		{
			return this.SendKeyUpdateRequest();
		}

		private enxxq<vnjnr> OnKeyUpdateRequestSent(tfukn<ekxze, mzzbc> p0)
		{
			return this.UpdateKeysAfterRequest();
		}

		private lygyn CreateKeyUpdateResult(tfukn<ekxze, mzzbc> p0, vnjnr p1)
		{
			return new lygyn((jsmof)this, (ajaat<qcgpq>)new qcgpq(p0.hydcg, (rhmoy<vnjnr>)p1.xhkkx(), false, htqxy.nywzf));
		}

		private enxxq<ekxze> WriteKeyUpdateRequest(mzzbc p0)
		{
			// Requests and responses use the same pair of steps: lelwx writes the message, then
			// the Complete method hands the stored part of the pair to yelwm.
			return this.lelwx(p0);
		}

		private enxxq<ekxze> CompleteKeyUpdateRequest(jjfjt<mzzbc, ekxze> p0)
		{
			return this.yelwm(p0.synbp);
		}

		private enxxq<ekxze> WriteKeyUpdateResponse(lwtap<vnjnr, mzzbc> p0)
		{
			return this.lelwx(p0.bzgjj);
		}

		private enxxq<ekxze> CompleteKeyUpdateResponse(ckvdt<lwtap<vnjnr, mzzbc>, ekxze> p0)
		{
			return this.yelwm(p0.fnuaa);
		}

		private vnjnr DeriveNextKeys(vnjnr p0)
		{
			// Used only by UpdateKeysForResponse, so only the reply path advances kzpir through
			// uumhb.
			return this.keyScheduleService.uumhb(p0);
		}
	}
}
