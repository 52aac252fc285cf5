/*
 * Shared helpers for building and checking the authentication messages of a TLS 1.3 handshake. The
 * three checks validate an incoming xnlnt request and return wahgh.hxvta failures rather than
 * throwing. iiqja picks a chain through mielk and appends a jlsbz certificate message to the
 * caller's res list. Through AppendCertificateVerify it then appends a wckqj message, and faoel
 * appends a Finished message built by CreateFinished. Each appended message also goes through
 * state.lelwx and state.yelwm. When the request's nhqkl holds, the bytes of the request,
 * certificate and wckqj messages are fed to provider.lhzkw in that order.
 */
namespace galnovex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Rebex;
    using Rebex.Net.Tls13;
    using Rebex.Security.Certificates;

    internal static class gbidb
    {
        public const string twbjr = "Certificate request context should have zero length.";
        public const string hdvlo = "Certificate request context cannot be empty.";

        private const string SignatureAlgorithmsRequired = "Required one SignatureAlgorithms extension.";

        private const string NoCertificateSelected = "No certificate can be selected.";

        /// <summary>
        /// Succeeds only when the request carries an extension of kind gnrok.tbrvj. It checks
        /// presence, not contents or count.
        /// </summary>
        public static enxxq<njvcl> opddg(xnlnt request) {
            if (request.FirstOccurrence(gnrok.tbrvj).NoValue) {
                return wahgh.hxvta("AuthMessagesCommonLogic/checkSignatureAlgorithmsExtension - " + SignatureAlgorithmsRequired);
            }

            return njvcl.hxcng;
        }

        /// <summary>
        /// beitb and sjfum are exact opposites: an empty eublr passes here and fails in sjfum, and
        /// a non-empty one does the reverse.
        /// </summary>
        public static enxxq<njvcl> beitb(xnlnt request) {
            if (request.eublr.Length > 0)
            {
                return wahgh.hxvta("AuthMessagesCommonLogic/CheckIsEmptyCertificateRequestContext - " + twbjr);
            }

            return njvcl.hxcng;
        }

        public static enxxq<njvcl> sjfum(xnlnt request)
        {
            if (request.eublr.Length == 0)
            {
                return wahgh.hxvta("AuthMessagesCommonLogic/CheckIsNonEmptyCertificateRequestContext - " + hdvlo);
            }

            return njvcl.hxcng;
        }

        /// <summary>
        /// res belongs to the caller and is changed in place. The certificate message is added
        /// before the combinators run, so it stays in res even if a later step fails. The result is
        /// the chosen chain, or no value when the client end chose none.
        /// </summary>
        public static enxxq<rhmoy<CertificateChain>> iiqja(
            rhmoy<xnlnt> crt_request,
            twqcv<CertificateChain> selected_certificate,
            vnjnr trs,
            bool needUpdateTranscript,
            List<qcgpq> res,
            hqhmq certificate_selector_callback,
            prtjh provider,
            wvnxt state,
            twqcv<jhjqd> algorithms,
            twqcv<jhjqd> defaultSchemes,
            lmfev logger)
        {

            ectur connectionEnd = state.bivqk;
            // ectur.lqnch is the client end, as the log text shows. With no request there is
            // nothing to answer, so nothing is added to res.
            if (connectionEnd == ectur.lqnch && crt_request.NoValue)
            {
                return bwznh.txibv<CertificateChain>();
            }

            if (connectionEnd == ectur.lqnch)
            {
                logger.okazy(LogLevel.Debug, "TLS", "Client certificate authentication was requested.");
            }

            rhmoy<CertificateChain> cert = mielk(certificate_selector_callback, selected_certificate, crt_request, connectionEnd, algorithms, defaultSchemes);

            Certificate leaf;
            if (connectionEnd == ectur.lqnch)
            {
                if (cert.HasValue)
                {
                    leaf = cert.Value().LeafCertificate;
                    if (leaf != null)
                    {
                        logger.jvivi(LogLevel.Debug, "TLS", "Suitable client certificate is available ('{0}').", leaf.GetSubject());
                    }
                    else
                    {
                        logger.okazy(LogLevel.Debug, "TLS", "No suitable client certificate is available.");
                    }
                }
                else
                {
                    logger.okazy(LogLevel.Debug, "TLS", "No suitable client certificate is available.");
                }
            }
            else if (cert.NoValue)
            {
                return wahgh.yxzma(NoCertificateSelected);
            }

            twqcv<rnyyq> chain = cert.HasValue ? certificate_selector_callback.qnfzu(cert.Value())
                                      : twqcv<rnyyq>.nmkwy;

            // The certificate message echoes the request's eublr, or uses an empty context when
            // there is no request.
            jlsbz cm = new jlsbz(
                crt_request.HasValue ? crt_request.Value().eublr : twqcv<byte>.nmkwy,
                chain);
            res.Add(new qcgpq(cm, trs, false, needUpdateTranscript));

            if (crt_request.HasValue)
            {
                xnlnt cr = crt_request.Value();
                // The request bytes are fed before the certificate bytes. Swapping these lines
                // changes the sequence that provider.lhzkw receives.
                if (cr.nhqkl())
                {
                    provider.lhzkw(cr.llgxb);
                    provider.lhzkw(cm.llgxb);
                }
            }

            // Runs state.lelwx and then state.yelwm on the certificate message, then
            // AppendCertificateVerify. The last lambda discards both results and returns cert.
            return
                weexc.ounbe<pgfga<ekxze, ekxze>, List<qcgpq>, rhmoy<CertificateChain>>(
                    weexc.ounbe<ekxze, ekxze, pgfga<ekxze, ekxze>>(
                        state.lelwx(cm),
                        _ => state.yelwm(_),
                        (u, v) => new pgfga<ekxze, ekxze>(u, v)),
                    _ => AppendCertificateVerify(res, needUpdateTranscript, crt_request, certificate_selector_callback, cert, trs, provider, state, logger),
                    (u, v) => cert);
        }

        /// <summary>
        /// On the client end, qouim gets the distinguished names from the request's gnrok.nupbl
        /// extension, or an empty list when there is no request or no such extension. The other end
        /// calls gvvbx with the preselected chain and both scheme lists.
        /// </summary>
        public static rhmoy<CertificateChain> mielk(
            hqhmq certificate_selector,
            twqcv<CertificateChain> selected_certificate,
            rhmoy<xnlnt> crt_request,
            ectur connectionEnd,
            twqcv<jhjqd> algorithms,
            twqcv<jhjqd> defaultSchemes)
        {
            if (connectionEnd == ectur.lqnch)
            {
                rhmoy<qiird> ext = crt_request.HasValue ? crt_request.Value().FirstOccurrence(gnrok.nupbl)
                        : rhmoy<qiird>.tlfzp;

                twqcv<DistinguishedName> authorities = ext.HasValue ? ext.Value().ecnzz<gyuco>().xhfdb
                                    : twqcv<DistinguishedName>.nmkwy;

                return certificate_selector.qouim(authorities);
            }

            return certificate_selector.gvvbx(selected_certificate, algorithms, defaultSchemes);
        }

        /// <summary>
        /// Builds the Finished message from trs.zbcdl, adds it through AddFinished and returns the
        /// same res list. real_finished becomes the third qcgpq argument of the new entry.
        /// </summary>
        public static enxxq<List<qcgpq>> faoel(
            List<qcgpq> res,
            bool needUpdate,
            Func<qebve, adims, Rebex.Security.Cryptography.HashingAlgorithmId, twqcv<byte>> finishedCalc,
            vnjnr trs,
            bool real_finished,
            prtjh provider,
            wvnxt state)
        {
            return
                weexc.ynenz<dsjgc<abpwo, qcgpq>, List<qcgpq>>(
                    weexc.ynenz<abpwo, dsjgc<abpwo, qcgpq>>(
                        CreateFinished(trs.zbcdl, finishedCalc, provider, state),
                        s => new dsjgc<abpwo, qcgpq>(s, AddFinished(s, trs, res, needUpdate, real_finished))),
                    _ => res);
        }

        private static enxxq<List<qcgpq>> AppendCertificateVerify(
            List<qcgpq> res,
            bool needUpdate,
            rhmoy<xnlnt> crt_request,
            hqhmq certificateSelector,
            rhmoy<CertificateChain> cert,
            rhmoy<vnjnr> trs,
            prtjh provider,
            wvnxt state,
            lmfev logger)
        {
            // Without a certificate no wckqj is built, and res is returned unchanged.
            if (cert.NoValue)
            {
                return res;
            }

            // Schemes come from the request's tbrvj extension when there is a request, and
            // otherwise from the state's kcaph message. Only the schemes that are also in
            // state.ldqyv.jbslm are offered to kqsni.
            rhmoy<qiird> ext = crt_request.HasValue
                ? crt_request.Value().FirstOccurrence(gnrok.tbrvj)
                : state.kcaph.Value().FirstOccurrence(gnrok.tbrvj);
            IEnumerable<jhjqd> common_schemes = ext.Value().ecnzz<najbd>().pgqmt.Intersect(state.ldqyv.jbslm);
            if (state.bivqk == ectur.lqnch)
            {
                logger.okazy(LogLevel.Info, "TLS", "Performing client certificate authentication.");
            }

            // kqsni receives the leaf certificate, the shared schemes, the provider's hypej cast
            // to bytes and the connection end. It returns lbstw and psqbq, which build the wckqj
            // message.
            ogpgi signer_info = certificateSelector.kqsni(cert.Value().LeafCertificate, common_schemes, (twqcv<byte>)provider.hypej, state.bivqk);
            // The bzpua guard means ryxku.immcz and the formatted log call run only when bzpua
            // returns true for Debug.
            if (logger.bzpua(LogLevel.Debug))
            {
                logger.jvivi(LogLevel.Debug, "TLS", "Generated CertificateVerify message with {0} signature.", ryxku.immcz(signer_info.lbstw));
            }

            wckqj cv = new wckqj(signer_info.lbstw, signer_info.psqbq);
            res.Add(new qcgpq(cv, trs, false, needUpdate));
            return
                weexc.ounbe<ukkgr<ekxze, ekxze>, njvcl, List<qcgpq>>(
                    weexc.ounbe<ekxze, ekxze, ukkgr<ekxze, ekxze>>(
                        state.lelwx(cv),
                        _ => state.yelwm(_),
                        (u, v) => new ukkgr<ekxze, ekxze>(u, v)),
                    _ => HashCertificateVerify(provider, crt_request, cv),
                    (u, v) => res);
        }

        /// <summary>
        /// Feeds the wckqj bytes only when a request exists and its nhqkl holds. This is the same
        /// condition iiqja uses for the request and certificate bytes.
        /// </summary>
        private static enxxq<njvcl> HashCertificateVerify(
            prtjh provider,
            rhmoy<xnlnt> crt_request,
            wckqj cv)
        {
            if (crt_request.NoValue)
            {
                return njvcl.hxcng;
            }
            if (crt_request.Value().nhqkl())
            {
                provider.lhzkw(cv.llgxb);
            }

            return njvcl.hxcng;
        }

        /// <summary>
        /// The client end uses secrets.fxoam and the other end uses secrets.avqzc. The verify data
        /// comes from finishedCalc with the provider's hypej and iqnru. The message passes through
        /// state.lelwx and state.yelwm before being returned.
        /// </summary>
        private static enxxq<abpwo> CreateFinished(
            udiqn secrets,
            Func<qebve, adims, Rebex.Security.Cryptography.HashingAlgorithmId, twqcv<byte>> finishedCalc,
            prtjh provider,
            wvnxt state)
        {
            qebve secret =
                state.bivqk == ectur.lqnch ? (qebve)secrets.fxoam : (qebve)secrets.avqzc;

            adims hashFunc = provider.hypej;
            twqcv<byte> tmp = finishedCalc(secret, hashFunc, provider.iqnru);

            abpwo gh = new abpwo(tmp);

            return
                weexc.ounbe<ekxze, ekxze, abpwo>(
                    state.lelwx(gh),
                    _ => state.yelwm(gh),
                    (u, v) => gh);
        }

        /// <summary>
        /// update_transcript fills the third qcgpq argument and needUpdateTranscript the fourth.
        /// The entry is returned so faoel can pair it with the message.
        /// </summary>
        private static qcgpq AddFinished(
            abpwo finished,
            vnjnr transcript,
            ICollection<qcgpq> res,
            bool needUpdateTranscript,
            bool update_transcript)
        {
            qcgpq message = new qcgpq(finished, transcript, update_transcript, needUpdateTranscript);
            res.Add(message);

            return message;
        }
    }
}
