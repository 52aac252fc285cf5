/*
 * Handles the server's Finished message for a TLS 1.3 client handshake state. yzjhd runs a fixed
 * chain of steps through weexc.ounbe and weexc.ynenz. It checks the server verify data and stores
 * it in the connection info, and may queue an early-data entry. It then advances the key schedule
 * kept in kzpir from its handshake form to its application form, collects server certificates and
 * further entries through gbidb, and records the certificate chains in tlsConnectionInfo.hkphi. It
 * finishes by pairing the state built by tfcpe.wnibj with the collected entries.
 */
using System;
using Rebex.Net;
using Rebex.Net.Tls13;
using System.Collections.Generic;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class fvmvh : wvnxt
	{
		private const string BadServerFinishedMessage = "Bad server FinishedMessage.VerifyData.";

		/// <summary>
		/// Used twice: kgovg checks the server's verify data, and its voops method is passed to
		/// gbidb.faoel as the verify-data calculator.
		/// </summary>
		private readonly zqplk clientVerifyFinishedDataService;

		private readonly hqhmq certificateService;

		private readonly ueaut tlsCalculationService;

		/// <summary>
		/// Receives the server verify data (olkfy) and the combined server and client certificate
		/// chains (hkphi).
		/// </summary>
		private readonly fbflw tlsConnectionInfo;

		/// <summary>
		/// The constructor rejects a null finished-data service, certificate service or connection
		/// info with ArgumentNullException, and tags the state with zfcqq.tptee for the base class.
		/// </summary>
		public fvmvh(aegoi handshakeContext, wvnxt previousState, dhicd stateData, ueaut tlsCalculationService, zqplk clientVerifyFinishedDataService, hqhmq certificateService, fbflw tlsConnectionInfo)
			: base(handshakeContext, stateData, previousState, zfcqq.tptee)
		{
			if (clientVerifyFinishedDataService == null)
			{
				throw new ArgumentNullException("clientVerifyFinishedDataService");
			}
			if (certificateService == null)
			{
				throw new ArgumentNullException("certificateService");
			}
			if (tlsConnectionInfo == null)
			{
				throw new ArgumentNullException("tlsConnectionInfo");
			}
			this.tlsCalculationService = tlsCalculationService;
			this.clientVerifyFinishedDataService = clientVerifyFinishedDataService;
			this.certificateService = certificateService;
			this.tlsConnectionInfo = tlsConnectionInfo;
		}

		protected override enxxq<lygyn> yzjhd(abpwo finishedMessage)
		{
			// The check runs first and reads the transcript in rzqfj before finishedMessage
			// reaches yelwm at the messageRecorded step.
			var finishedChecked = weexc.ounbe(yowab(), _ => CheckServerFinished(finishedMessage), (state, result) => new hgikp<bool, njvcl>(state, result));
			var verifyDataStored = weexc.ounbe(finishedChecked, _ => StoreServerVerifyData(finishedMessage), (state, result) => new kwwey<hgikp<bool, njvcl>, njvcl>(state, result));
			// This empty list is the one turned into an array at the end. AddEarlyDataEntry
			// appends to this same instance in place.
			var withEntries = weexc.ynenz(verifyDataStored, previous => new lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>(previous, new List<qcgpq>()));
			var messageRecorded = weexc.ounbe(withEntries, _ => yelwm(finishedMessage), (state, result) => new imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>(state, result));
			var withEarlyDataInfo = weexc.ounbe(messageRecorded, _ => GetEarlyDataInfo(), (state, result) => new ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>(state, result));
			// The bool flag is the value yowab() produced at the start of the chain, reached
			// through idiak.wkvig.lfcpz.shtme.xrleg.
			var withEarlyDataEntries = weexc.ounbe(withEarlyDataInfo, previous => AddEarlyDataEntry(previous.idiak.wkvig.zinye, previous.wdsea, previous.idiak.wkvig.lfcpz.shtme.xrleg), (state, result) => new kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>(state, result));
			var keyScheduleReady = weexc.ounbe(withEarlyDataEntries, _ => PrepareHandshakeKeySchedule(), (state, result) => new ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>(state, result));
			var withExtension = weexc.ynenz(keyScheduleReady, previous => new cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>(previous, ndfjr<xnlnt>(zutnx.mpvzw)));
			// The Handshake key schedule is read here, before UpdateHandshakeKeySchedule replaces
			// kzpir. This earlier value is the one later passed to iiqja and faoel.
			var withHandshakeKeys = weexc.ynenz(withExtension, previous => new fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>(previous, efvqa(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.Handshake).Value()));
			var handshakeKeysUpdated = weexc.ounbe(withHandshakeKeys, _ => UpdateHandshakeKeySchedule(), (state, result) => new ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>(state, result));
			var withTranscript = weexc.ynenz(handshakeKeysUpdated, previous => new mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>(previous, rzqfj.Value()));
			// iiqja receives the xnlnt extension looked up at step 54, the handshake keys, the
			// transcript read just before, and the flag and entry list from the earlier steps. Its
			// result is the optional server chain.
			var withServerCertificates = weexc.ounbe(withTranscript, previous => gbidb.iiqja(previous.kvifj.xjxgs.vpcfz.kohpe, twqcv<CertificateChain>.nmkwy, previous.kvifj.xjxgs.hcegh, previous.kvifj.xjxgs.vpcfz.yllbc.knfcs.tzjlz.idiak.wkvig.lfcpz.shtme.xrleg, previous.kvifj.xjxgs.vpcfz.yllbc.knfcs.tzjlz.idiak.wkvig.zinye, certificateService, previous.cukxo, this, (twqcv<jhjqd>)onntf.bvwul, (twqcv<jhjqd>)onntf.bvwul, uztiw), (state, result) => new cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>(state, result));
			var withClientMessages = weexc.ounbe(withServerCertificates, previous => gbidb.faoel(previous.pjhct.kvifj.xjxgs.vpcfz.yllbc.knfcs.tzjlz.idiak.wkvig.zinye, previous.pjhct.kvifj.xjxgs.vpcfz.yllbc.knfcs.tzjlz.idiak.wkvig.lfcpz.shtme.xrleg, new Func<qebve, adims, HashingAlgorithmId, twqcv<byte>>(clientVerifyFinishedDataService.voops), previous.pjhct.kvifj.xjxgs.hcegh, true, previous.pjhct.cukxo, this), (state, result) => new hwmxc<cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>, List<qcgpq>>(state, result));
			// nhzmu.wxmxm is the chain iiqja returned, which may be empty.
			var certificatesStored = weexc.ounbe(withClientMessages, previous => StoreServerCertificates(previous.nhzmu.wxmxm), (state, result) => new kbsbn<hwmxc<cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>, List<qcgpq>>, njvcl>(state, result));
			// Application keys are derived only after the certificate steps. By then yelwm has
			// already been given the Finished message.
			var applicationKeysUpdated = weexc.ounbe(certificatesStored, _ => UpdateApplicationKeySchedule(), (state, result) => new lkazo<kbsbn<hwmxc<cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>, List<qcgpq>>, njvcl>, njvcl>(state, result));
			var clientCertificatesStored = weexc.ounbe(applicationKeysUpdated, _ => StoreClientCertificates(), (state, result) => new lsawc<lkazo<kbsbn<hwmxc<cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>, List<qcgpq>>, njvcl>, njvcl>, njvcl>(state, result));
			var withCompletion = weexc.ounbe(clientCertificatesStored, _ => uzuos(), (state, result) => new uhepc<lsawc<lkazo<kbsbn<hwmxc<cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>, List<qcgpq>>, njvcl>, njvcl>, njvcl>, bool>(state, result));
			var withNextState = weexc.ynenz(withCompletion, previous => new iqurf<uhepc<lsawc<lkazo<kbsbn<hwmxc<cnnlq<mspxs<ezvzm<fzpuc<cgain<ecres<kmndm<ppaoz<imrci<lropd<kwwey<hgikp<bool, njvcl>, njvcl>, List<qcgpq>>, ekxze>, rhmoy<arsve>>, List<qcgpq>>, njvcl>, rhmoy<xnlnt>>, vnjnr>, njvcl>, prtjh>, rhmoy<CertificateChain>>, List<qcgpq>>, njvcl>, njvcl>, njvcl>, bool>, jsmof>(previous, tfcpe.wnibj(this, zfcqq.lvsbt, ikfau)));
			// The entries array is a snapshot of the list created at step 49, taken after every
			// step has run.
			return weexc.ynenz(withNextState, previous => new lygyn(previous.cwdzb, (ajaat<qcgpq>)previous.ttitl.rkjez.yokbb.syhwf.hucvd.nhzmu.pjhct.kvifj.xjxgs.vpcfz.yllbc.knfcs.tzjlz.idiak.wkvig.zinye.ToArray()));
		}

		private enxxq<njvcl> StoreServerVerifyData(abpwo finishedMessage)
		{
			// The server's verify data goes into the connection info only after
			// CheckServerFinished has accepted it.
			tlsConnectionInfo.olkfy = (twqcv<byte>)finishedMessage.uwlxq.bavyf();
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		/// <summary>
		/// When serverChain.NoValue is set, nothing is stored and the connection info keeps its
		/// earlier value.
		/// </summary>
		private enxxq<njvcl> StoreServerCertificates(rhmoy<CertificateChain> serverChain)
		{
			if (serverChain.NoValue)
			{
				return (enxxq<njvcl>)njvcl.hxcng;
			}
			CertificateChain value = serverChain.Value();
			// zwaod keeps its own isjyy result, separate from the chain handed to the connection
			// info.
			zwaod = (rhmoy<CertificateChain>)value.isjyy();
			// A new rdywt takes the server chain as its first argument and carries over xiwba from
			// the previous hkphi. If hkphi was empty, that slot is left empty too.
			tlsConnectionInfo.hkphi = (rhmoy<rdywt>)new rdywt(dkjoo.edrlu<CertificateChain, CertificateChain>(zwaod, (CertificateChain chain) => chain.isjyy()), dkjoo.fvhyb<CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<CertificateChain>>(tlsConnectionInfo.hkphi, (rdywt info) => info.xiwba)));
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<njvcl> UpdateApplicationKeySchedule()
		{
			// iczsg passes the current kzpir to GetApplicationTranscript, which ignores it and
			// returns rzqfj. Both values then go to DeriveApplicationKeySchedule. The result
			// replaces kzpir.
			kzpir = dkjoo.iczsg<vnjnr, prtjh, vnjnr>(kzpir, GetApplicationTranscript, DeriveApplicationKeySchedule);
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<njvcl> StoreClientCertificates()
		{
			// When qdnua.HasValue is already set, the client chain is not taken again, so it is
			// stored at most once per state.
			if (qdnua.HasValue)
			{
				return (enxxq<njvcl>)njvcl.hxcng;
			}
			// The client chain comes from eptlo's pnihi.xiwba. If eptlo or that chain is missing,
			// clientChain is empty.
			rhmoy<CertificateChain> clientChain = dkjoo.iczsg<zqoqt, CertificateChain, CertificateChain>(eptlo, (zqoqt entry) => entry.pnihi.xiwba, (zqoqt entry, CertificateChain chain) => chain);
			qdnua = dkjoo.edrlu<CertificateChain, CertificateChain>(clientChain, (CertificateChain chain) => chain.isjyy());
			// This is the mirror of StoreServerCertificates: odbwn is kept from the previous
			// hkphi, and the client chain fills the second argument.
			tlsConnectionInfo.hkphi = (rhmoy<rdywt>)new rdywt(dkjoo.fvhyb<CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<CertificateChain>>(tlsConnectionInfo.hkphi, (rdywt info) => info.odbwn)), dkjoo.edrlu<CertificateChain, CertificateChain>(qdnua, (CertificateChain chain) => chain.isjyy()));
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<njvcl> PrepareHandshakeKeySchedule()
		{
			// Value() requires that a HandshakeLimited schedule exists. The schedule jyqge derives
			// from it becomes the starting point that UpdateHandshakeKeySchedule builds on.
			rhmoy<vnjnr> keyScheduleOption = efvqa(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.HandshakeLimited);
			vnjnr value = keyScheduleOption.Value();
			vnjnr keySchedule = tlsCalculationService.jyqge(value);
			kzpir = (rhmoy<vnjnr>)keySchedule;
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<njvcl> CheckServerFinished(abpwo finishedMessage)
		{
			twqcv<byte> verifyData = finishedMessage.uwlxq;
			rhmoy<prtjh> transcriptOption = rzqfj;
			prtjh transcript = transcriptOption.Value();
			adims hashContext = transcript.hypej;
			// The verify key comes from hlizf, not efvqa. Both rzqfj and this schedule must hold a
			// value, or Value() is reached with nothing in it.
			rhmoy<vnjnr> keyScheduleOption = hlizf(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.HandshakeLimited);
			vnjnr keySchedule = keyScheduleOption.Value();
			// kgovg gets the schedule's zbcdl.avqzc as the key, the transcript's hash context, the
			// received verify data and transcript.iqnru. A false result ends this step with an
			// error.
			if (!clientVerifyFinishedDataService.kgovg((qebve)keySchedule.zbcdl.avqzc, hashContext, verifyData, transcript.iqnru))
			{
				// The failure is returned through wahgh.ylkrr in place of njvcl.hxcng, so the
				// chain in yzjhd carries an error value rather than success.
				return (enxxq<njvcl>)wahgh.ylkrr("ClientWaitForFinishedState/checkServerFinished - Bad server FinishedMessage.VerifyData.");
			}
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<njvcl> UpdateHandshakeKeySchedule()
		{
			// This works like UpdateApplicationKeySchedule but derives through cnlku. It runs on
			// the kzpir set by PrepareHandshakeKeySchedule.
			kzpir = dkjoo.iczsg<vnjnr, prtjh, vnjnr>(kzpir, GetHandshakeTranscript, DeriveHandshakeKeySchedule);
			return (enxxq<njvcl>)njvcl.hxcng;
		}

		private enxxq<List<qcgpq>> AddEarlyDataEntry(List<qcgpq> entries, rhmoy<arsve> earlyDataInfo, bool stateFlag)
		{
			// Value() is taken before the early-data check, so an EarlyData schedule must exist
			// even when no early-data info is present.
			rhmoy<vnjnr> keyScheduleOption = efvqa(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.EarlyData);
			vnjnr keySchedule = keyScheduleOption.Value();
			if (earlyDataInfo.NoValue)
			{
				// When there is no early-data info, the schedule's xhkkx() result is disposed and
				// the list comes back unchanged.
				keySchedule.xhkkx().Dispose();
				return (enxxq<List<qcgpq>>)entries;
			}
			doegy entryData = new doegy();
			// The new entry holds the EarlyData schedule, a fixed true, and the caller's flag.
			qcgpq item = new qcgpq(entryData, (rhmoy<vnjnr>)keySchedule, true, stateFlag);
			entries.Add(item);
			// The entry's doegy is turned into a message by lelwx and passed to yelwm. The same
			// list instance is returned.
			return weexc.ounbe(lelwx(entryData), (ekxze message) => yelwm(message), (ekxze message, ekxze result) => entries);
		}

		private enxxq<rhmoy<arsve>> GetEarlyDataInfo()
		{
			// The voxnn extension must be present, since Value() is called on it without a check.
			// Only the first ilytr occurrence in it is used.
			rhmoy<nimti> extensionOption = ndfjr<nimti>(zutnx.voxnn);
			rhmoy<qiird> entryOption = extensionOption.Value().FirstOccurrence(gnrok.ilytr);
			// When that occurrence is absent, an empty option from bwznh.txibv is returned.
			// AddEarlyDataEntry then skips the entry.
			return (enxxq<rhmoy<arsve>>)(entryOption.HasValue ? (rhmoy<arsve>)entryOption.Value().ecnzz<arsve>() : bwznh.txibv<arsve>());
		}

		private rhmoy<prtjh> GetApplicationTranscript(vnjnr keySchedule)
		{
			// The key schedule argument is ignored. The transcript read is whatever rzqfj holds at
			// the time of the call.
			return rzqfj;
		}

		private vnjnr DeriveApplicationKeySchedule(vnjnr keySchedule, prtjh transcript)
		{
			// tvigl turns the handshake-stage schedule and the transcript into the
			// application-stage schedule.
			return tlsCalculationService.tvigl(keySchedule, transcript);
		}

		private rhmoy<prtjh> GetHandshakeTranscript(vnjnr keySchedule)
		{
			return rzqfj;
		}

		private vnjnr DeriveHandshakeKeySchedule(vnjnr keySchedule, prtjh transcript)
		{
			// cnlku turns the schedule from PrepareHandshakeKeySchedule and the transcript into
			// the handshake-stage schedule.
			return tlsCalculationService.cnlku(keySchedule, transcript);
		}
	}
}
