/*
 * Handles a received Finished message in this handshake state. yzjhd runs a fixed sequence of
 * steps and then hands control to the next state. The steps advance the key schedule vector kzpir,
 * check the message's verify data against the handshake-stage secret, pass the message to yelwm,
 * fold the provider rzqfj into kzpir, and record the peer's certificate chain from the stored
 * fcthy message. NextKeyScheduleStep and ApplyProviderToKeySchedule both replace kzpir, so their
 * order decides which vector each later step reads.
 */
namespace galnovex
{
    using System;

    using Rebex;
    using Rebex.Net.Tls13;

    /// <summary>
    /// ClientWaitForFinishedState state class represents TLS server
    /// state waiting for the client's Finished message.
    /// </summary>
    internal class ectdy : wvnxt
    {
        /// <summary>
        /// Appended to the failure text that CheckClientFinished returns when the verify data does
        /// not match.
        /// </summary>
        public const string jsczs = "Bad client FinishedMessage.VerifyData.";
        private readonly ddovx finishedVerifier;
        private readonly ueaut keyScheduler;
        private readonly fbflw connectionInfo;

        /// <summary>
        /// Passes zfcqq.kdiyt to the base class and rejects a null for any of the three services,
        /// so no step of yzjhd needs its own null check.
        /// </summary>
        public ectdy(
            aegoi algorithms,
            dhicd certificateSelectorCallback,
            wvnxt next,
            ddovx serverVerifyFinishedDataService,
            ueaut keyScheduleService,
            fbflw tlsConnectionInfo)
            : base(
                  algorithms,
                  certificateSelectorCallback,
                  next,
                  zfcqq.kdiyt)
        {
            if (serverVerifyFinishedDataService == null)
            {
                throw new ArgumentNullException(nameof(serverVerifyFinishedDataService));
            }

            if (keyScheduleService == null)
            {
                throw new ArgumentNullException(nameof(keyScheduleService));
            }

            if (tlsConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(tlsConnectionInfo));
            }

            this.finishedVerifier = serverVerifyFinishedDataService;
            this.keyScheduler = keyScheduleService;
            this.connectionInfo = tlsConnectionInfo;
        }

        /// <summary>
        /// Steps run innermost first: NextKeyScheduleStep, CheckClientFinished, yelwm,
        /// ApplyProviderToKeySchedule, SelectClientCertificate. Each step lambda ignores the
        /// previous result, and each ounbe combine lambda pairs the previous result with the new
        /// one, which builds the nested nfddu, cvmea, tdbql and slpgg values. The inner ynenz adds
        /// the transition to zfcqq.wuzot from tfcpe.wnibj, and the outer ynenz keeps only its tmxcx
        /// for the lygyn result.
        /// </summary>
        protected override enxxq<lygyn> yzjhd(abpwo finished)
        {
            return weexc.ynenz<llvgv<slpgg<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl>, jsmof>, lygyn>(
                weexc.ynenz<slpgg<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl>, llvgv<slpgg<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl>, jsmof>>(
                    weexc.ounbe<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl, slpgg<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl>>(
                        weexc.ounbe<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr, tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>>(
                            weexc.ounbe<nfddu<vnjnr, njvcl>, ekxze, cvmea<nfddu<vnjnr, njvcl>, ekxze>>(
                                weexc.ounbe<vnjnr, njvcl, nfddu<vnjnr, njvcl>>(
                                    NextKeyScheduleStep(),
                                    _ => this.CheckClientFinished(finished),
                                    (x, y) => new nfddu<vnjnr, njvcl>(x, y)),
                                _ => this.yelwm(finished),
                                (x, y) => new cvmea<nfddu<vnjnr, njvcl>, ekxze>(x, y)),
                            _ => this.ApplyProviderToKeySchedule(),
                            (x, y) => new tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>(x, y)),
                        _ => this.SelectClientCertificate(),
                        (x, y) => new slpgg<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl>(x, y)),
                    x => new llvgv<slpgg<tdbql<cvmea<nfddu<vnjnr, njvcl>, ekxze>, vnjnr>, njvcl>, jsmof>(x, this.tfcpe.wnibj(this, zfcqq.wuzot, this.ikfau))),
            x => new lygyn(x.tmxcx));
        }

        /// <summary>
        /// Follows the stored fcthy message through wzkxn, foily and dzlsh.pnihi.odbwn. It returns
        /// njvcl.hxcng whether or not a chain is found, so a missing peer certificate is not an
        /// error at this point.
        /// </summary>
        private enxxq<njvcl> SelectClientCertificate()
        {
            // Select certificate sent by client.
            rhmoy<rdywt> selResult = this.ndfjr<fcthy>(zutnx.npygr)
                .xofjz(ss => ss.wzkxn)
                .hbyfv(ss => ss.foily)
                .hbyfv(sm => sm.dzlsh.pnihi.odbwn)
                .edrlu(cc => new rdywt(cc.isjyy(), rhmoy<Rebex.Security.Certificates.CertificateChain>.tlfzp));

            rdywt res = selResult.bmcfw(rdywt.lueqv);
            // Without a chain, zwaod and connectionInfo.hkphi stay unchanged. With one, hkphi is
            // rebuilt with the new chain and keeps the xiwba taken from its previous value.
            if (res.odbwn.HasValue)
            {
                Rebex.Security.Certificates.CertificateChain chain = res.odbwn.Value();
                this.zwaod = chain.isjyy();
                this.connectionInfo.hkphi = new rdywt(chain.isjyy(), this.connectionInfo.hkphi.edrlu(resumedSession => resumedSession.xiwba).fvhyb());
            }

            return njvcl.hxcng;
        }
        /// <summary>
        /// kzpir is read with Value() and no HasValue check. The vector is advanced by
        /// keyScheduler.jtzyk, and the result is both stored back and returned. Calling this method
        /// twice advances the schedule twice.
        /// </summary>
        private enxxq<vnjnr> NextKeyScheduleStep()
        {
            rhmoy<vnjnr> vectorProvider = this.kzpir;

            vnjnr vector = vectorProvider.Value();
            vnjnr ch = this.keyScheduler.jtzyk(vector);

            this.kzpir = ch;
            return ch;
        }
        /// <summary>
        /// Compares the received uwlxq with what finishedVerifier.lbbel derives from the fxoam
        /// secret of the Handshake key schedule, using the provider's hypej and iqnru. A mismatch
        /// returns a wahgh.ylkrr failure instead of throwing.
        /// </summary>
        private enxxq<njvcl> CheckClientFinished(
            abpwo finished)
        {
            twqcv<byte> hash = finished.uwlxq;
            prtjh provider = this.rzqfj.Value();
            adims hashFunc = provider.hypej;

            rhmoy<vnjnr> hsv = this.hlizf(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType.Handshake);
            vnjnr hsvValue = hsv.Value();
            if (!this.finishedVerifier.lbbel((qebve)hsvValue.zbcdl.fxoam, hashFunc, hash, provider.iqnru))
            {
                return wahgh.ylkrr("ClientWaitForFinishedState/checkClientFinished - " + jsczs);
            }

            return njvcl.hxcng;
        }
        /// <summary>
        /// Combines kzpir with rzqfj through iczsg and keyScheduler.tvigl, stores the combined
        /// vector in kzpir and returns it. It runs after yelwm has handled the Finished message.
        /// </summary>
        private enxxq<vnjnr> ApplyProviderToKeySchedule()
        {
            this.kzpir = this.kzpir.iczsg(_ => this.rzqfj, (x, y) => this.keyScheduler.tvigl(x, y));

            rhmoy<vnjnr> cl = this.kzpir;

            return cl.Value();
        }
    }
}
