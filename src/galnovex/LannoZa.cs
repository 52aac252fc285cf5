/*
 * Each class below is a handshake state derived from wvnxt, and each passes its own zfcqq code to
 * the base constructor. Handlers chain their steps with weexc.ounbe and weexc.ynenz. ounbe takes a
 * first result, a step that produces the next result from it, and a selector that combines the
 * two. ynenz applies a single mapping step. Private closure classes capture the owner and the
 * incoming message for those steps, and the Lambdas classes cache stateless delegates. The states
 * reach each other only through tfcpe.wnibj and share data through members such as ldqyv, qdint,
 * zwaod and the connection info's hkphi: sqggk picks lmfcn or kdiyt, yhnrg picks hmwhi or kdiyt,
 * and ghbye always ends in kdiyt.
 */
using System;
using System.Linq;

namespace galnovex
{
	/// <summary>
	/// State gxtoq records a dnbik message's HandshakeSettings into ldqyv and stays current; on a jklav message
	/// it hands over to the single existing ezidm state in qdint, or to a new one.
	/// </summary>
	internal class vgngc : wvnxt
	{
		/// <summary>
		/// The int is widened to long, which cannot overflow; ectur.dkeav is the same value ghbye
		/// later passes to xofwf.
		/// </summary>
		public vgngc(aegoi context, dhicd options, int value)
		: base(context, options, ectur.dkeav, zfcqq.gxtoq, unchecked((long)value), rhmoy<prtjh>.tlfzp) { }
		/// <summary>
		/// Runs yelwm on the message, then stores its HandshakeSettings; the combining selector ignores both
		/// intermediate values and returns this instance as the next state, so a dnbik message
		/// leaves the handshake in this state.
		/// </summary>
		protected override enxxq<lygyn> cthhx(dnbik message)
		{
			HandleClosure closure = new HandleClosure();
			closure.owner = this;
			closure.message = message;
			return weexc.ounbe<ekxze, njvcl, lygyn>(yelwm(closure.message), new dpcen<ekxze, enxxq<njvcl>>(closure.ProcessRequest), new System.Func<ekxze, njvcl, lygyn>(closure.CreateResult));
		}
		/// <summary>
		/// Overwrites ldqyv on every call, so a second dnbik replaces the earlier value;
		/// njvcl.hxcng carries no data and only lets the chain continue.
		/// </summary>
		private enxxq<njvcl> StoreRequestInfo(efvwe value)
		{
			ldqyv = value;
			return (enxxq<njvcl>)njvcl.hxcng;
		}
		protected override enxxq<lygyn> wkbmq(jklav message)
		{
			// Maps in order: yelwm, then pairing with a matching existing state, then choosing
			// that state or a new one, then wrapping part of the pair as lygyn.
			return weexc.ynenz<bqcvb<sfmlc<ekxze, jsmof>, jsmof>, lygyn>(weexc.ynenz<sfmlc<ekxze, jsmof>, bqcvb<sfmlc<ekxze, jsmof>, jsmof>>(weexc.ynenz<ekxze, sfmlc<ekxze, jsmof>>(yelwm(message), new dpcen<ekxze, sfmlc<ekxze, jsmof>>(AttachExistingState)), new dpcen<sfmlc<ekxze, jsmof>, bqcvb<sfmlc<ekxze, jsmof>, jsmof>>(ResolveNextState)), vgngc.Lambdas.resultSelector ?? (vgngc.Lambdas.resultSelector = new dpcen<bqcvb<sfmlc<ekxze, jsmof>, jsmof>, lygyn>(vgngc.Lambdas.Instance.ToResult)));
		}
		/// <summary>
		/// Stateless delegate targets behind one shared Instance; each static field caches its
		/// delegate on first use through the ?? assignment, and concurrent first calls only build
		/// equivalent delegates, the last assignment kept.
		/// </summary>
		[System.Serializable]
		private sealed class Lambdas
		{
			public static readonly vgngc.Lambdas Instance = new vgngc.Lambdas();
			public static System.Func<jsmof, bool> stateFilter;
			public static dpcen<bqcvb<sfmlc<ekxze, jsmof>, jsmof>, lygyn> resultSelector;
			public Lambdas() : base() { }
			/// <summary>
			/// Matches states whose vahxv is ezidm, the same code ResolveNextState uses when it
			/// must create one.
			/// </summary>
			internal bool IsExpectedState(jsmof state) { return state.vahxv == zfcqq.ezidm; }
			internal lygyn ToResult(bqcvb<sfmlc<ekxze, jsmof>, jsmof> pair) { return new lygyn(pair.qzqvd); }
		}
		/// <summary>
		/// Stores both values as given; a null optionalValue stays null in vjbzv.
		/// </summary>
		public void gdzrm(int primaryValue, int? optionalValue)
		{
			hrmsj = primaryValue;
			vjbzv = optionalValue;
		}
		/// <summary>
		/// SingleOrDefault yields null when qdint holds no ezidm state and throws
		/// InvalidOperationException when it holds more than one, so at most one such state may be
		/// registered.
		/// </summary>
		private sfmlc<ekxze, jsmof> AttachExistingState(ekxze message) { return new sfmlc<ekxze, jsmof>(message, System.Linq.Enumerable.SingleOrDefault<jsmof>(qdint, vgngc.Lambdas.stateFilter ?? (vgngc.Lambdas.stateFilter = new System.Func<jsmof, bool>(vgngc.Lambdas.Instance.IsExpectedState)))); }
		/// <summary>
		/// Reuses the state AttachExistingState found; only when that was null does it ask
		/// tfcpe.wnibj for an ezidm state with ikfau.
		/// </summary>
		private bqcvb<sfmlc<ekxze, jsmof>, jsmof> ResolveNextState(sfmlc<ekxze, jsmof> pair) { return new bqcvb<sfmlc<ekxze, jsmof>, jsmof>(pair, pair.pyfio ?? tfcpe.wnibj(this, zfcqq.ezidm, ikfau)); }
		/// <summary>
		/// Captures owner and the original message for the chain steps; ProcessRequest ignores its
		/// parsed argument and reads HandshakeSettings from the captured message.
		/// </summary>
		private sealed class HandleClosure
		{
			public vgngc owner;
			public dnbik message;
			public HandleClosure() : base() { }
			internal enxxq<njvcl> ProcessRequest(ekxze parsed) { return owner.StoreRequestInfo(message.HandshakeSettings); }
			internal lygyn CreateResult(ekxze parsed, njvcl outcome) { return new lygyn((jsmof)owner); }
		}
	}

	/// <summary>
	/// State xsopr runs the base handling of a yclbn message, then decides whether the next state
	/// is lmfcn (the Certificate check in yhnrg) or kdiyt.
	/// </summary>
	internal class sqggk : wvnxt
	{
		public sqggk(aegoi context, dhicd options, wvnxt previous)
		: base(context, options, previous, zfcqq.xsopr) { }
		protected override enxxq<lygyn> qnhjf(yclbn message)
		{
			HandleClosure closure = new HandleClosure();
			closure.owner = this;
			closure.message = message;
			// base.qnhjf runs first; its lygyn reaches SelectState but is unused there, and
			// Combine builds the final result from the chosen state plus that result's uvdjc.
			return weexc.ounbe<lygyn, jsmof, lygyn>(base.qnhjf(closure.message), new dpcen<lygyn, enxxq<jsmof>>(closure.SelectState), sqggk.Lambdas.combineResult ?? (sqggk.Lambdas.combineResult = new System.Func<lygyn, jsmof, lygyn>(sqggk.Lambdas.Instance.Combine)));
		}
		/// <summary>
		/// Reads the earlier result from message.FromStateOrig, not from the base call. Example: if uvdjc
		/// has nlrkw set and its mqczr entry has kind zutnx.mpvzw, the search is skipped and lmfcn
		/// is chosen; otherwise, if no cuiso item has that kind, kdiyt is chosen. ghbye reads that
		/// same kind as the CertificateRequest.
		/// </summary>
		private enxxq<jsmof> SelectNextState(yclbn message)
		{
			rhmoy<lygyn> previousResult = message.FromStateOrig;
			lygyn result = previousResult.Value();
			ajaat<qcgpq> entries = result.uvdjc;
			{
				if (!entries.nlrkw || entries.mqczr.urznc.onaag.zatrk != zutnx.mpvzw)
				{
					bool found = false;
					// When lxtoc is false there is nothing to search, found stays false and kdiyt
					// is returned.
					if (entries.lxtoc)
					{
						twqcv<qcgpq> items = entries.cuiso;
						found = items.uxamo(sqggk.Lambdas.isExpectedEntry ?? (sqggk.Lambdas.isExpectedEntry = new System.Func<qcgpq, bool>(sqggk.Lambdas.Instance.IsExpectedEntry)));
					}
					if (!found)
						return weexc.jelqm<jsmof>(tfcpe.wnibj(this, zfcqq.kdiyt, ikfau));
				}
			}
			return weexc.jelqm<jsmof>(tfcpe.wnibj(this, zfcqq.lmfcn, ikfau));
		}
		[System.Serializable]
		private sealed class Lambdas
		{
			public static readonly sqggk.Lambdas Instance = new sqggk.Lambdas();
			public static System.Func<lygyn, jsmof, lygyn> combineResult;
			public static System.Func<qcgpq, bool> isExpectedEntry;
			public Lambdas() : base() { }
			/// <summary>
			/// Keeps the uvdjc entries of the base result so the next step sees the same
			/// collection; only the state is replaced.
			/// </summary>
			internal lygyn Combine(lygyn previous, jsmof state)
			{
				jsmof nextState = state;
				lygyn result = previous;
				return new lygyn(nextState, result.uvdjc);
			}
			internal bool IsExpectedEntry(qcgpq entry) { return entry.urznc.onaag.zatrk == zutnx.mpvzw; }
		}
		private sealed class HandleClosure
		{
			public sqggk owner;
			public yclbn message;
			public HandleClosure() : base() { }
			internal enxxq<jsmof> SelectState(lygyn previous) { return owner.SelectNextState(message); }
		}
	}

	/// <summary>
	/// State lmfcn checks the client's jlsbz (Certificate) message, then moves to kdiyt when its
	/// certificate list is empty and to hmwhi, ghbye's verify step, otherwise.
	/// </summary>
	internal class yhnrg : wvnxt
	{
		private const string ContextNotEmptyMessage = "CertificateMessage.CertificateRequestContext should be empty.",
			CertificateMissingMessage = "Client certificate is required, but Certificate.CertificateList is empty.";
		public yhnrg(aegoi context, dhicd options, wvnxt previous)
		: base(context, options, previous, zfcqq.lmfcn) { }
		protected override enxxq<lygyn> zzqyh(jlsbz message)
		{
			HandleClosure closure = new HandleClosure();
			closure.owner = this;
			closure.message = message;
			// Inner bind runs yelwm then ValidateFormat and pairs both results; outer bind runs
			// SelectState on that pair, and ToResult keeps only the chosen state.
			return weexc.ounbe<ldtto<ekxze, jlsbz>, jsmof, lygyn>(weexc.ounbe<ekxze, jlsbz, ldtto<ekxze, jlsbz>>(yelwm(closure.message), new dpcen<ekxze, enxxq<jlsbz>>(closure.ValidateFormat), yhnrg.Lambdas.pairSelector ?? (yhnrg.Lambdas.pairSelector = new System.Func<ekxze, jlsbz, ldtto<ekxze, jlsbz>>(yhnrg.Lambdas.Instance.Pair))), new dpcen<ldtto<ekxze, jlsbz>, enxxq<jsmof>>(closure.SelectState), yhnrg.Lambdas.resultSelector ?? (yhnrg.Lambdas.resultSelector = new System.Func<ldtto<ekxze, jlsbz>, jsmof, lygyn>(yhnrg.Lambdas.Instance.ToResult)));
		}
		/// <summary>
		/// A non-empty request context fails first with wahgh.hxvta; an empty certificate list
		/// fails with wahgh.dxadu only when IsMandatoryCertRequired of the vmduk entry is true; otherwise the message
		/// passes unchanged.
		/// </summary>
		private enxxq<jlsbz> ValidateMessageFormat(jlsbz message)
		{
			if (!message.ivutj.uvgli) return (enxxq<jlsbz>)wahgh.hxvta("ServerWaitForCertificateState/validateMessageFormat - CertificateMessage.CertificateRequestContext should be empty.");
			if (message.easzp.uvgli)
			{
				// The vmduk entry is read as dnbik, the message type vgngc handles.
				if (this.ndfjr<dnbik>(zutnx.vmduk).Value().IsMandatoryCertRequired()) return (enxxq<jlsbz>)wahgh.dxadu("ServerWaitForCertificateState/validateMessageFormat - Client certificate is required, but Certificate.CertificateList is empty.");
			}
			return (enxxq<jlsbz>)message;
		}
		private enxxq<jsmof> SelectNextState(jlsbz message)
		{
			// An empty list leaves no certificate for hmwhi to verify, so that state is skipped.
			return weexc.jelqm<jsmof>(tfcpe.wnibj(this, message.easzp.uvgli ? zfcqq.kdiyt : zfcqq.hmwhi, ikfau));
		}
		[System.Serializable]
		private sealed class Lambdas
		{
			public static readonly yhnrg.Lambdas Instance = new yhnrg.Lambdas();
			public static System.Func<ekxze, jlsbz, ldtto<ekxze, jlsbz>> pairSelector;
			public static System.Func<ldtto<ekxze, jlsbz>, jsmof, lygyn> resultSelector;
			public Lambdas() : base() { }
			internal ldtto<ekxze, jlsbz> Pair(ekxze parsed, jlsbz message) { return new ldtto<ekxze, jlsbz>(parsed, message); }
			internal lygyn ToResult(ldtto<ekxze, jlsbz> pair, jsmof state) { return new lygyn(state); }
		}
		/// <summary>
		/// Both steps ignore their pipeline argument and use the captured message, the same object
		/// ValidateMessageFormat returns on success.
		/// </summary>
		private sealed class HandleClosure
		{
			public yhnrg owner;
			public jlsbz message;
			public HandleClosure() : base() { }
			internal enxxq<jlsbz> ValidateFormat(ekxze parsed) { return owner.ValidateMessageFormat(message); }
			internal enxxq<jsmof> SelectState(ldtto<ekxze, jlsbz> pair) { return owner.SelectNextState(message); }
		}
	}

	/// <summary>
	/// State hmwhi handles the client's wckqj (CertificateVerify) message: it checks the signature
	/// algorithm against the CertificateRequest, rebuilds and verifies the chain from the last
	/// Certificate message, checks the signature, records the chain and moves to kdiyt.
	/// </summary>
	internal class ghbye : wvnxt
	{
		/// <summary>
		/// Used both to build and accept the chain and to check the signature; the constructor does
		/// not null-check it.
		/// </summary>
		private readonly hqhmq certificateVerifier;
		/// <summary>
		/// Must not be null, or the constructor throws ArgumentNullException; StoreCertificateChain
		/// replaces its hkphi.
		/// </summary>
		private readonly fbflw connectionInfo;
		private const string DisallowedAlgorithmMessage = "Client certificate signature uses signature algorithm which is not allowed by the CertificateRequest-SignatureAlgorithms extension.",
			ValidationFailedFormat = "Validation of Client Certificate failed with: {0}.",
			BadSignatureMessage = "Bad Client CertificateVerify.Signature.",
			ChainBuildFailedMessage = "Cannot build valid certificate chain.";
		public ghbye(aegoi context, dhicd options, wvnxt previous, hqhmq verifier, fbflw tlsConnectionInfo)
		: base(context, options, previous, zfcqq.hmwhi) {
			if (tlsConnectionInfo == null) throw new System.ArgumentNullException("tlsConnectionInfo");
			certificateVerifier = verifier;
			connectionInfo = tlsConnectionInfo;
		}
		protected override enxxq<lygyn> jxfug(wckqj message)
		{
			HandleClosure closure = new HandleClosure();
			closure.owner = this;
			closure.message = message;
			// Runs in order: ValidateMessage, ParseCertificate (chain verification, then signature
			// check), yelwm on the message, StoreCertificateChain with the chain ParseCertificate
			// returned, then CreateNextState; ToResult wraps the state part as lygyn. yelwm is
			// applied only after the signature check.
			return weexc.ynenz<naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof>, lygyn>(weexc.ynenz<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof>>(weexc.ounbe<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl, xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>>(weexc.ounbe<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze, auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>>(weexc.ounbe<wckqj, Rebex.Security.Certificates.CertificateChain, turgs<wckqj, Rebex.Security.Certificates.CertificateChain>>(ValidateMessage(closure.message), new dpcen<wckqj, enxxq<Rebex.Security.Certificates.CertificateChain>>(closure.ParseCertificateStep), ghbye.Lambdas.chainPairSelector ?? (ghbye.Lambdas.chainPairSelector = new System.Func<wckqj, Rebex.Security.Certificates.CertificateChain, turgs<wckqj, Rebex.Security.Certificates.CertificateChain>>(ghbye.Lambdas.Instance.PairWithChain))), new dpcen<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, enxxq<ekxze>>(closure.ReadMessage), ghbye.Lambdas.messagePairSelector ?? (ghbye.Lambdas.messagePairSelector = new System.Func<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze, auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>>(ghbye.Lambdas.Instance.PairWithMessage))), new dpcen<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, enxxq<njvcl>>(closure.StoreChain), ghbye.Lambdas.resultPairSelector ?? (ghbye.Lambdas.resultPairSelector = new System.Func<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl, xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>>(ghbye.Lambdas.Instance.PairWithResult))), new dpcen<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof>>(closure.CreateNextState)), ghbye.Lambdas.resultSelector ?? (ghbye.Lambdas.resultSelector = new dpcen<naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof>, lygyn>(ghbye.Lambdas.Instance.ToResult)));
		}
		/// <summary>
		/// Sets zwaod and replaces hkphi with a new rdywt built from this chain and from the chain
		/// in the previous hkphi, read through GetChain; isjyy is called once for each use.
		/// </summary>
		private enxxq<njvcl> StoreCertificateChain(Rebex.Security.Certificates.CertificateChain chain)
		{
			zwaod = (rhmoy<Rebex.Security.Certificates.CertificateChain>)chain.isjyy();
			connectionInfo.hkphi = (rhmoy<rdywt>)new rdywt((rhmoy<Rebex.Security.Certificates.CertificateChain>)chain.isjyy(), dkjoo.fvhyb<Rebex.Security.Certificates.CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>>(connectionInfo.hkphi, ghbye.Lambdas.chainSelector ?? (ghbye.Lambdas.chainSelector = new rbuys<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>>(ghbye.Lambdas.Instance.GetChain)))));
			return (enxxq<njvcl>)njvcl.hxcng;
		}
		/// <summary>
		/// Takes the last jlsbz from zqfwp, where Enumerable.Last throws InvalidOperationException
		/// if there is none; a chain ltxcc cannot build fails with wahgh.yyfpt before any
		/// verification.
		/// </summary>
		private enxxq<Rebex.Security.Certificates.CertificateChain> ParseCertificate(wckqj message)
		{
			VerifyClosure closure = new VerifyClosure();
			closure.owner = this;
			closure.message = message;
			jlsbz certificateMessage = System.Linq.Enumerable.Last<jlsbz>(this.zqfwp<jlsbz>());
			rhmoy<Rebex.Security.Certificates.CertificateChain> chainResult = certificateVerifier.ltxcc(certificateMessage.easzp);
			if (chainResult.NoValue) return (enxxq<Rebex.Security.Certificates.CertificateChain>)wahgh.yyfpt("ServerWaitForCertificateVerifyState/parseCertificate - Cannot build valid certificate chain.");
			closure.chain = chainResult.Value();
			// The finally disposes closure.chain on every path, errors included; the chain passed
			// on is the value isjyy returns in AttachChain, taken before that disposal.
			try
			{
				// Binds VerifyCertificate to VerifySignatureStep, pairs their njvcl results,
				// attaches the chain from isjyy, then keeps only that chain.
				return weexc.ynenz<ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain>, Rebex.Security.Certificates.CertificateChain>(weexc.ynenz<hfkph<njvcl, njvcl>, ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain>>(weexc.ounbe<njvcl, njvcl, hfkph<njvcl, njvcl>>(VerifyCertificate(certificateVerifier, closure.chain), new dpcen<njvcl, enxxq<njvcl>>(closure.VerifySignatureStep), ghbye.Lambdas.verificationPairSelector ?? (ghbye.Lambdas.verificationPairSelector = new System.Func<njvcl, njvcl, hfkph<njvcl, njvcl>>(ghbye.Lambdas.Instance.PairResults))), new dpcen<hfkph<njvcl, njvcl>, ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain>>(closure.AttachChain)), ghbye.Lambdas.chainResultSelector ?? (ghbye.Lambdas.chainResultSelector = new dpcen<ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain>, Rebex.Security.Certificates.CertificateChain>(ghbye.Lambdas.Instance.SelectChain)));
			}
			finally
			{
				if (closure.chain != null) ((System.IDisposable)closure.chain).Dispose();
			}
		}
		/// <summary>
		/// Logs the leaf subject when a leaf exists, asks the verifier for a
		/// TlsCertificateAcceptance, and fails for any value other than Accepted.
		/// </summary>
		private enxxq<njvcl> VerifyCertificate(hqhmq verifier, Rebex.Security.Certificates.CertificateChain chain)
		{
			if (chain.LeafCertificate == null)
				uztiw.okazy(Rebex.LogLevel.Debug, "TLS", "Verifying client certificate.");
			else
				oasry.jvivi(uztiw, Rebex.LogLevel.Debug, "TLS", "Verifying client certificate ('{0}').", chain.LeafCertificate.GetSubjectName());
			Rebex.Net.TlsCertificateAcceptance acceptance = verifier.mefja(chain, default(cqquw));
			oasry.jvivi(uztiw, Rebex.LogLevel.Debug, "TLS", "Certificate verification result: {0}.", acceptance);
			if (acceptance != Rebex.Net.TlsCertificateAcceptance.Accepted)
			{
				// The error carries ValidationFailedFormat filled with the acceptance, the value
				// ryxku.boptb gives for it, and CertificateVerifier.jsshk output for the "client"
				// side.
				return (enxxq<njvcl>)wahgh.vkxwy("ServerWaitForCertificateVerifyState/verifyCertificate - " + vsbil.yaxws(ValidationFailedFormat, acceptance), ryxku.boptb(acceptance), Rebex.Net.CertificateVerifier.jsshk(acceptance, "client", chain, default(string)));
			}
			return (enxxq<njvcl>)njvcl.hxcng;
		}
		/// <summary>
		/// Checks message.xsxtp under algorithm mmflm against the leaf certificate over the hypej
		/// bytes of rzqfj; a false result fails with wahgh.ylkrr.
		/// </summary>
		private enxxq<njvcl> VerifySignature(Rebex.Security.Certificates.CertificateChain chain, wckqj message)
		{
			// The level check skips ryxku.immcz and formatting when Debug logging is off.
			if (oasry.bzpua(uztiw, Rebex.LogLevel.Debug))
				oasry.jvivi(uztiw, Rebex.LogLevel.Debug, "TLS", "Verifying client identity (CertificateVerify message with {0} signature).", ryxku.immcz(message.mmflm));
			if (!certificateVerifier.xofwf(chain.LeafCertificate, message.xsxtp, message.mmflm, (twqcv<byte>)rzqfj.Value().hypej, ectur.dkeav))
				return (enxxq<njvcl>)wahgh.ylkrr("ServerWaitForCertificateVerifyState/validateSignature - Bad Client CertificateVerify.Signature.");
			return (enxxq<njvcl>)njvcl.hxcng;
		}
		/// <summary>
		/// Reads the tbrvj extension of the mpvzw (CertificateRequest) entry as najbd and tests its
		/// pgqmt algorithm list. The message fails when mqibk returns true for a predicate that
		/// holds for each listed algorithm other than mmflm; example: list {A, B} with mmflm C
		/// makes the predicate true for both entries.
		/// </summary>
		private enxxq<wckqj> ValidateMessage(wckqj message)
		{
			AlgorithmClosure closure = new AlgorithmClosure();
			closure.message = message;
			if (this.ndfjr<xnlnt>(zutnx.mpvzw).Value().FirstOccurrence(gnrok.tbrvj).Value().ecnzz<najbd>().pgqmt.mqibk(new System.Func<jhjqd, bool>(closure.IsDifferentAlgorithm)))
				return (enxxq<wckqj>)wahgh.hxvta("ServerWaitForCertificateVerifyState/validateMessage - Client certificate signature uses signature algorithm which is not allowed by the CertificateRequest-SignatureAlgorithms extension.");
			return (enxxq<wckqj>)closure.message;
		}
		/// <summary>
		/// Cached stateless delegates; the Pair methods only build tuples so later steps can reach
		/// earlier values.
		/// </summary>
		[System.Serializable]
		private sealed class Lambdas
		{
			public static readonly ghbye.Lambdas Instance = new ghbye.Lambdas();
			public static System.Func<wckqj, Rebex.Security.Certificates.CertificateChain, turgs<wckqj, Rebex.Security.Certificates.CertificateChain>> chainPairSelector;
			public static System.Func<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze, auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>> messagePairSelector;
			public static System.Func<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl, xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>> resultPairSelector;
			public static dpcen<naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof>, lygyn> resultSelector;
			public static rbuys<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>> chainSelector;
			public static System.Func<njvcl, njvcl, hfkph<njvcl, njvcl>> verificationPairSelector;
			public static dpcen<ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain>, Rebex.Security.Certificates.CertificateChain> chainResultSelector;
			public Lambdas() : base() { }
			internal turgs<wckqj, Rebex.Security.Certificates.CertificateChain> PairWithChain(wckqj message, Rebex.Security.Certificates.CertificateChain chain) { return new turgs<wckqj, Rebex.Security.Certificates.CertificateChain>(message, chain); }
			internal auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze> PairWithMessage(turgs<wckqj, Rebex.Security.Certificates.CertificateChain> pair, ekxze parsed) { return new auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>(pair, parsed); }
			internal xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl> PairWithResult(auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze> pair, njvcl outcome) { return new xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>(pair, outcome); }
			internal lygyn ToResult(naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof> pair) { return new lygyn(pair.smysw); }
			/// <summary>
			/// Returns xiwba of an existing rdywt, which StoreCertificateChain carries into the new
			/// value.
			/// </summary>
			internal rhmoy<Rebex.Security.Certificates.CertificateChain> GetChain(rdywt info) { return info.xiwba; }
			internal hfkph<njvcl, njvcl> PairResults(njvcl first, njvcl second) { return new hfkph<njvcl, njvcl>(first, second); }
			internal Rebex.Security.Certificates.CertificateChain SelectChain(ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain> pair) { return pair.ilzai; }
		}
		/// <summary>
		/// Captures the CertificateVerify message so the predicate can compare each offered
		/// algorithm with its mmflm.
		/// </summary>
		private sealed class AlgorithmClosure
		{
			public wckqj message;
			public AlgorithmClosure() : base() { }
			/// <summary>
			/// Negates the jhjqd == comparison, so the predicate is true for every algorithm
			/// unequal to mmflm.
			/// </summary>
			internal bool IsDifferentAlgorithm(jhjqd algorithm) { return !(message.mmflm == algorithm); }
		}
		/// <summary>
		/// Steps use the captured message in place of their argument; StoreChain takes the chain
		/// from pair.wsing.cvhnv, the value ParseCertificate returned.
		/// </summary>
		private sealed class HandleClosure
		{
			public ghbye owner;
			public wckqj message;
			public HandleClosure() : base() { }
			internal enxxq<Rebex.Security.Certificates.CertificateChain> ParseCertificateStep(wckqj validated) { return owner.ParseCertificate(message); }
			internal enxxq<ekxze> ReadMessage(turgs<wckqj, Rebex.Security.Certificates.CertificateChain> pair) { return owner.yelwm(message); }
			internal enxxq<njvcl> StoreChain(auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze> pair) { return owner.StoreCertificateChain(pair.wsing.cvhnv); }
			/// <summary>
			/// The next state is always kdiyt, built by tfcpe.wnibj with the owner and its ikfau.
			/// </summary>
			internal naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof> CreateNextState(xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl> pair) { return new naqdd<xpuiy<auydp<turgs<wckqj, Rebex.Security.Certificates.CertificateChain>, ekxze>, njvcl>, jsmof>(pair, owner.tfcpe.wnibj(owner, zfcqq.kdiyt, owner.ikfau)); }
		}
		/// <summary>
		/// Shares the built chain between VerifySignatureStep and AttachChain; ParseCertificate's
		/// finally disposes this same object.
		/// </summary>
		private sealed class VerifyClosure
		{
			public ghbye owner;
			public wckqj message;
			public Rebex.Security.Certificates.CertificateChain chain;
			public VerifyClosure() : base() { }
			internal enxxq<njvcl> VerifySignatureStep(njvcl outcome) { return owner.VerifySignature(chain, message); }
			internal ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain> AttachChain(hfkph<njvcl, njvcl> pair) { return new ppymf<hfkph<njvcl, njvcl>, Rebex.Security.Certificates.CertificateChain>(pair, chain.isjyy()); }
		}
	}

	/// <summary>
	/// State rkhcw's mnwak override only forwards to the base, so its handling is the base class's.
	/// </summary>
	internal class kwxyk : wvnxt
	{
		public kwxyk(aegoi context, dhicd options, wvnxt previous)
		: base(context, options, previous, zfcqq.rkhcw) { }
		protected override enxxq<lygyn> mnwak(doegy message) { return base.mnwak(message); }
	}
}
