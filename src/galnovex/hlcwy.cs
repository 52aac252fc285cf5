/*
 * Builds a TLS ClientHello and runs the handshake step around it. pwodw chains these calls: yelwm
 * on the state, CreateClientHello, lelwx on the hello, yelwm again, and then tfcpe.wnibj with kind
 * zfcqq.hcjsb. CreateClientHello takes fresh random bytes and key pairs from the injected
 * generators, records each key pair on the state, and collects the extensions. When the hello
 * reports IsSynthetic, it passes the hello to AddPreSharedKey, which uses the ticket and binder
 * services to finish it.
 */
using System;
using System.Linq;
using Rebex.Net;

namespace galnovex {
	internal class hlcwy : wvnxt {
		private readonly ervmj pskBinderService;

		private readonly rxrwc keyPairGenerator;

		private readonly tjbis randomBytesGenerator;

		private readonly cdokd pskTicketService;

		/// <summary>
		/// The base constructor has already run when these checks throw, but no field here is
		/// assigned until all four services are known to be non-null.
		/// </summary>
		public hlcwy(aegoi context, dhicd settings, int limit, tjbis randomBytesGenerator, rxrwc keyPairGenerator, cdokd pskTicketService, ervmj pskBinderService) : base(context, settings, ectur.lqnch, zfcqq.wkbii, (long)limit, rhmoy<prtjh>.tlfzp) {
			if (randomBytesGenerator == null) {
				throw new ArgumentNullException("randomBytesGenerator");
			}
			if (keyPairGenerator == null) {
				throw new ArgumentNullException("keyPairGenerator");
			}
			if (pskTicketService == null) {
				throw new ArgumentNullException("pskTicketService");
			}
			if (pskBinderService == null) {
				throw new ArgumentNullException("pskBinderService");
			}
			this.randomBytesGenerator = randomBytesGenerator;
			this.keyPairGenerator = keyPairGenerator;
			this.pskTicketService = pskTicketService;
			this.pskBinderService = pskBinderService;
		}

		/// <summary>
		/// Overwrites hrmsj and vjbzv together; a null optionalValue is stored as null.
		/// </summary>
		public void qgbhr(int value, int? optionalValue) {
			this.hrmsj = value;
			this.vjbzv = optionalValue;
		}

		protected override enxxq<lygyn> pwodw(rjwhg state) {
			return weexc.ynenz(weexc.ynenz(weexc.ounbe(weexc.ounbe(weexc.ounbe(this.yelwm(state), (ekxze message) => this.CreateClientHello(state), (ekxze message, jklav hello) => new jaglk<ekxze, jklav>(message, hello)), (jaglk<ekxze, jklav> pair) => this.lelwx(pair.gopuo), (jaglk<ekxze, jklav> pair, ekxze response) => new etvdk<jaglk<ekxze, jklav>, ekxze>(pair, response)), (etvdk<jaglk<ekxze, jklav>, ekxze> pair) => this.yelwm(pair.rvyro.gopuo), (etvdk<jaglk<ekxze, jklav>, ekxze> pair, ekxze next) => new dhcqo<etvdk<jaglk<ekxze, jklav>, ekxze>, ekxze>(pair, next)), (dhcqo<etvdk<jaglk<ekxze, jklav>, ekxze>, ekxze> pair) => new nrygv<dhcqo<etvdk<jaglk<ekxze, jklav>, ekxze>, ekxze>, jsmof>(pair, this.tfcpe.wnibj(this, zfcqq.hcjsb, this.ikfau))), (nrygv<dhcqo<etvdk<jaglk<ekxze, jklav>, ekxze>, ekxze>, jsmof> pair) => new lygyn(pair.oeoxp, pair.hdjtj.rlwbl.yhimy));
		}

		private enxxq<jklav> CreateClientHello(rjwhg state) {
			efvwe options = state.zsvki;
			// The hello random and the session id are each 32 newly generated bytes.
			twqcv<byte> random = this.randomBytesGenerator.aurlj(32);
			twqcv<byte> sessionId = this.randomBytesGenerator.aurlj(32);
			ajaat<shhxp> keyShares = default(ajaat<shhxp>);
			// Each group flagged GenerateKeyShareInClientHello gets a key pair that is stored on
			// the state. Only the first pair fills keyShares directly. For example, with flagged
			// groups A and B the count reaches 2, so keyShares is rebuilt below.
			if (options.orlsi) {
				uztiw.okazy(Rebex.LogLevel.Debug, "TLS", "Generating key shares.");
				int count = 0;
				for (int i = 0; i < options.zdcuh.Length; i++) {
					Rebex.Net.SignedTlsNamedGroup group = options.zdcuh[i];
					if (group.GenerateKeyShareInClientHello) {
						count++;
						ymzwh keyPair = this.keyPairGenerator.gtbpd(group.Value);
						state.lxilt(keyPair);
						if (keyShares.uowbn) {
							keyShares = new ajaat<shhxp>(new shhxp(keyPair.vvgfm, keyPair.lzanu));
						}
					}
				}
				// With more than one flagged group, the shares are rebuilt from every pair in
				// state.zjcll rather than from this loop alone.
				if (count > 1) {
					keyShares = (ajaat<shhxp>)System.Linq.Enumerable.ToArray<shhxp>(System.Linq.Enumerable.Select(state.zjcll, (ymzwh pair) => new shhxp(pair.vvgfm, pair.lzanu)));
				}
				if (keyShares.uowbn) {
					uztiw.okazy(Rebex.LogLevel.Debug, "TLS", "No key shares generated.");
				} else if (uztiw.Level <= Rebex.LogLevel.Debug) {
					oasry.zchrw(uztiw, Rebex.LogLevel.Debug, "TLS", () => vsbil.yaxws("Key shares generated ({0}).", string.Join(", ", Enumerable.ToArray(Enumerable.Select(keyShares, (shhxp share) => ryxku.waknj(share.wgfta))))));
				}
			}
			zyngk extensions = zyngk.hmyer();
			// hasPskModes is used twice: it gates this extension and it is also required for
			// usePsk below.
			bool hasPskModes = options.nqptt.Any();
			if (hasPskModes) {
				extensions.qeukc(new bqfoe(options.nqptt, (zutnx)1));
			}
			extensions.qeukc(new prpsh(hlcwy.GetSupportedVersions(options), (zutnx)1));
			extensions.qeukc(new tionk(options.niifj, (zutnx)1));
			extensions.qeukc(new najbd((gnrok)13, options.jbslm, (zutnx)1));
			extensions.qeukc(new hotze(keyShares, (zutnx)1));
			// swtir is added only when evmza is off and fteya.xomrq holds.
			if (!options.evmza && options.fteya.xomrq) {
				extensions.qeukc(new swtir((ajaat<cqquw>)options.fteya, (zutnx)1));
			}
			if (options.jnact) {
				extensions.qeukc(new arsve((uint?)null, (zutnx)1));
			}
			if (options.qhyej) {
				extensions.qeukc(cltid.ppmgm);
			}
			rhmoy<TlsParameters> parameters = options.warjr;
			bool hasParameters = parameters.HasValue;
			TlsParameters tlsParameters = null;
			// When TlsParameters are present, emnqg.whvrq adjusts the extension list here, and
			// emnqg.qbasi later transforms the built hello.
			if (hasParameters) {
				parameters = options.warjr;
				tlsParameters = parameters.Value();
				emnqg.whvrq(tlsParameters, extensions);
			}
			ajaat<zqoqt> tickets = options.csmkw;
			bool usePsk;
			// PSK is used only when modes exist and at least one ticket has aiamo set: either the
			// single ticket in mqczr, or any ticket in cuiso.
			if (hasPskModes) {
				if (tickets.nlrkw && tickets.mqczr.aiamo) {
					usePsk = true;
				} else if (tickets.lxtoc) {
					usePsk = tickets.cuiso.uxamo((zqoqt ticket) => ticket.aiamo);
				} else {
					usePsk = false;
				}
			} else {
				usePsk = false;
			}
			rhmoy<yzajj> pskExtension = rhmoy<yzajj>.tlfzp;
			if (options.cnhbp) {
				noivd extension = new noivd(0, (zutnx)1);
				extensions.qeukc(extension);
			}
			// The PSK entry is added after all other extensions built in this method and is also
			// kept in pskExtension for AddPreSharedKey.
			if (usePsk) {
				yzajj pskEntry = bkgrd.ulcxh(tickets);
				extensions.qeukc(pskEntry);
				pskExtension = (rhmoy<yzajj>)pskEntry;
			}
			jklav hello = new jklav((wiwjy)771, random, sessionId, state.kcnbm, jklav.ifaxc, extensions, pskExtension);
			jklav finalHello = hasParameters ? emnqg.qbasi(hello, tlsParameters) : hello;
			if (options.cnhbp) {
				finalHello.AddCookieExt(options.oifrr);
			}
			enxxq<jklav> result = finalHello.IsSynthetic ? this.AddPreSharedKey(finalHello, options, pskExtension, tickets) : finalHello;
			// The first hello is disposed whenever it is not the object being returned, which
			// covers an upylm result and a replacement hello from qbasi or AddPreSharedKey.
			if (result.upylm || (object)result.oxhih != (object)hello) {
				hello.Dispose();
			}
			return result;
		}

		private enxxq<jklav> AddPreSharedKey(jklav hello, efvwe options, rhmoy<yzajj> pskExtension, ajaat<zqoqt> tickets) {
			// TruncatedContent is set before hhsia is called, so the hello already carries it when
			// it is passed on. pskExtension is read with Value() and is expected to hold the
			// entry.
			hello.TruncatedContent = kiexd.rkwzg(hello);
			mpakj pskData = pskExtension.Value().cnjnf;
			ajaat<fkrpg> identities = pskData.ozjis;
			enxxq<zntpv> binding = bkgrd.hhsia(hello, options, tickets, identities, this.pskTicketService, this.pskBinderService);
			// If hhsia fails, its spvvk result is returned, and ugleg is never called.
			if (!binding.htgty) {
				return binding.spvvk;
			}
			zntpv outcome = binding.oxhih;
			ajaat<sivge> selected = outcome.asqvy;
			// A single selected entry goes to cyjhv; otherwise the zhcra collection goes to wgvzq.
			if (selected.nlrkw) {
				ugleg.cyjhv(selected.mqczr);
			} else {
				ugleg.wgvzq(selected.zhcra);
			}
			return outcome.nezhb;
		}

		private static ajaat<wiwjy> GetSupportedVersions(efvwe options) {
			return options.kztif;
		}
	}
}
