/*
 * The server's connected state (zfcqq.wuzot), reached once the client Finished has been verified.
 * On entry it closes the handshake record (uzuos) and sends the configured number of
 * NewSessionTicket messages ahead of the records the entering transition carries. Afterwards it
 * answers the client's KeyUpdate, sends its own KeyUpdate when asked to (xjkzh), and sends one more
 * ticket when asked to (ecrkt).
 */
using System;
using System.Linq;
using Rebex.Net;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;

namespace galnovex
{
	internal class ServerConnectedState : wvnxt
	{
		/// <summary>
		/// Ticket count used when no TLS parameters are set; equal to the default of
		/// TlsParameters.kphqp.
		/// </summary>
		private const int DefaultTicketCount = 2;

		private readonly ueaut keyScheduleService;

		private readonly pmtqv ticketService;

		private readonly hxnvj cachingType;

		private readonly int ticketCount;

		/// <summary>
		/// Both services are required; a null for either throws before any field is set. The
		/// caching mode and the ticket count are read from the settings (ldqyv) once here, so later
		/// changes to the settings do not affect this state.
		/// </summary>
		public ServerConnectedState(aegoi factory, dhicd serializer, wvnxt previous, ueaut keyScheduleService, pmtqv serverPskSessionTicketService)
			: base(factory, serializer, previous, zfcqq.wuzot)
		{
			if (keyScheduleService == null)
			{
				throw new ArgumentNullException("keyScheduleService");
			}
			if (serverPskSessionTicketService == null)
			{
				throw new ArgumentNullException("serverPskSessionTicketService");
			}
			this.keyScheduleService = keyScheduleService;
			this.ticketService = serverPskSessionTicketService;
			this.cachingType = GetCachingType();
			this.ticketCount = GetTicketCount();
		}

		/// <summary>
		/// Entering the state: the base handling runs first, then uzuos, and only then are the
		/// tickets created. The result moves to the state the base handling chose and sends the
		/// tickets first and the records of the entering transition (message.FromStateOrig) after them.
		/// </summary>
		protected override enxxq<lygyn> qnhjf(yclbn message)
		{
			enxxq<lygyn> entered = weexc.ounbe<lygyn, bool, lygyn>(
				base.qnhjf(message),
				x => uzuos(),
				(x, y) => x);
			return weexc.ounbe<lygyn, qcgpq[], lygyn>(
				entered,
				x => CreateTicketRecords(),
				(x, y) => new lygyn(x.qjdqw, (ajaat<qcgpq>)y.Concat(message.FromStateOrig.Value().uvdjc).ToArray()));
		}

		/// <summary>
		/// A KeyUpdate from the client. The message is recorded before the answer is chosen, so a
		/// failure while recording it leaves the secrets as they were.
		/// </summary>
		protected override enxxq<lygyn> sxjbz(mzzbc message)
		{
			return weexc.ounbe<ekxze, rhmoy<qcgpq>, lygyn>(
				weexc.ounbe<njvcl, ekxze, ekxze>(
					AcceptKeyUpdate(message),
					x => yelwm(message),
					(x, y) => y),
				x => RespondToKeyUpdate(message),
				(x, y) => CreateKeyUpdateResult(y));
		}

		/// <summary>
		/// A KeyUpdate we start ourselves. The request asks the client to update as well, and it is
		/// sent under the keys from before the update; kzpir already holds the next ones.
		/// </summary>
		protected override enxxq<lygyn> tycuc(xjkzh message)
		{
			return weexc.ounbe<mzzbc, vnjnr, lygyn>(
				weexc.ounbe<ekxze, mzzbc, mzzbc>(
					yelwm(message),
					x => CreateKeyUpdateRequest(),
					(x, y) => y),
				x => UpdateKeysAfterRequest(),
				(x, y) => new lygyn(this, (ajaat<qcgpq>)new qcgpq(x, y.xhkkx(), false, false)));
		}

		/// <summary>
		/// Sends one more ticket on request, under the current secret; the configured ticket count
		/// does not apply here.
		/// </summary>
		protected override enxxq<lygyn> lyzft(ecrkt message)
		{
			return new lygyn(this, (ajaat<qcgpq>)CreateTicketRecord(kzpir.Value()));
		}

		private enxxq<mzzbc> CreateKeyUpdateRequest()
		{
			mzzbc keyUpdate = new mzzbc(fvsgx.extub);
			return weexc.ounbe<ekxze, ekxze, mzzbc>(
				lelwx(keyUpdate),
				x => yelwm(x),
				(x, y) => keyUpdate);
		}

		/// <summary>
		/// Returns the secret from before the update and stores the updated one in kzpir. Only the
		/// sending direction moves to new keys.
		/// </summary>
		private enxxq<vnjnr> UpdateKeysAfterRequest()
		{
			vnjnr secret = efvqa(KeyScheduleType.Application).Value();
			kzpir = keyScheduleService.jfcnk(secret);
			return secret;
		}

		/// <summary>
		/// A count of 0 sends no tickets. Every ticket is created under the same secret, each with
		/// a fresh ticket from the service.
		/// </summary>
		private enxxq<qcgpq[]> CreateTicketRecords()
		{
			if (ticketCount == 0)
			{
				return new qcgpq[0];
			}
			vnjnr secret = kzpir.Value();
			qcgpq[] records = new qcgpq[ticketCount];
			for (int i = 0; i < ticketCount; i++)
			{
				records[i] = CreateTicketRecord(secret);
			}
			return records;
		}

		/// <summary>
		/// The ticket is issued for this handshake's summary (zykoh) and recorded like any other
		/// message, so the order of several tickets is the order they are sent in.
		/// </summary>
		private qcgpq CreateTicketRecord(vnjnr secret)
		{
			fdfkn ticket = new fdfkn(ticketService.trsdo(zykoh, secret, cachingType).dadri);
			ekxze recorded = weexc.faiow<ekxze, ekxze>(lelwx(ticket), yelwm).oxhih;
			return new qcgpq(recorded, secret, false, false);
		}

		/// <summary>
		/// Every received KeyUpdate passes this step.
		/// </summary>
		private static enxxq<njvcl> AcceptKeyUpdate(mzzbc message)
		{
			return njvcl.hxcng;
		}

		/// <summary>
		/// A KeyUpdate carrying extub asks us to update as well, so we answer with our own
		/// KeyUpdate. Any other value only updates the keys the client sends with, and nothing is
		/// sent back.
		/// </summary>
		private enxxq<rhmoy<qcgpq>> RespondToKeyUpdate(mzzbc message)
		{
			if (message.qjtnm != fvsgx.extub)
			{
				return UpdatePeerKeys();
			}
			return weexc.ynenz<qcgpq, rhmoy<qcgpq>>(SendKeyUpdateResponse(), new dpcen<qcgpq, rhmoy<qcgpq>>(bwznh.auxjd<qcgpq>));
		}

		private lygyn CreateKeyUpdateResult(rhmoy<qcgpq> response)
		{
			ajaat<qcgpq> records;
			if (!response.HasValue)
			{
				records = zeayk.dbkll<qcgpq>();
			}
			else
			{
				records = (ajaat<qcgpq>)response.Value();
			}
			return new lygyn(this, records);
		}

		/// <summary>
		/// The old secret is disposed here because, unlike on the response path, no record keeps a
		/// reference to it.
		/// </summary>
		private rhmoy<qcgpq> UpdatePeerKeys()
		{
			vnjnr secret = efvqa(KeyScheduleType.Application).Value();
			kzpir = keyScheduleService.uahro(secret);
			secret.Dispose();
			return rhmoy<qcgpq>.tlfzp;
		}

		/// <summary>
		/// Answers with a KeyUpdate that does not ask for an update (katsj), so the two sides do
		/// not keep asking each other. The answer goes out under the secret from before the update,
		/// while kzpir moves on to the next one.
		/// </summary>
		private enxxq<qcgpq> SendKeyUpdateResponse()
		{
			vnjnr secret = efvqa(KeyScheduleType.Application).Value();
			kzpir = dkjoo.edrlu<vnjnr, vnjnr>(kzpir, new rbuys<vnjnr, vnjnr>(keyScheduleService.uumhb));
			mzzbc keyUpdate = new mzzbc(fvsgx.katsj);
			return weexc.ounbe<ekxze, ekxze, qcgpq>(
				lelwx(keyUpdate),
				x => yelwm(x),
				(x, y) => new qcgpq(keyUpdate, secret.xhkkx(), true, true));
		}

		/// <summary>
		/// With no parameters set, sessions are cached; only TlsOptions.DoNotCacheSessions turns
		/// caching off.
		/// </summary>
		private hxnvj GetCachingType()
		{
			rhmoy<TlsParameters> parameters = ldqyv.warjr;
			if (parameters.HasValue && (parameters.Value().Options & TlsOptions.DoNotCacheSessions) != TlsOptions.None)
			{
				return hxnvj.pfewu;
			}
			return hxnvj.hkojh;
		}

		/// <summary>
		/// kphqp is never negative: its setter clamps negative values to 0, which sends no tickets.
		/// </summary>
		private int GetTicketCount()
		{
			rhmoy<TlsParameters> parameters = ldqyv.warjr;
			if (parameters.HasValue)
			{
				return parameters.Value().kphqp;
			}
			return DefaultTicketCount;
		}
	}
}
