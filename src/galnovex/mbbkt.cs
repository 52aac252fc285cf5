/*
 * Builds and owns the TLS 1.3 processing pipeline for connections: gwtdu takes a lower-layer
 * channel and settings, wires record reading, parsing, message decoding, extension handling, key
 * updates and sending into one ijegk handshake object, and installs receivers for handshake data,
 * application data and fragments on a new qywqm channel. The receivers share the mutable state in
 * handshake.hxlpm, mainly the vzhdh flag and the pending reply in dyuco, which decide whether a
 * receive call keeps reading or returns. Record protection, the two providers, the decoder and the
 * send synchronizer are created once per mbbkt and reused by every channel it builds. After
 * DisposeAsync, gwtdu first passes the type to the disposed-object check.
 */
namespace galnovex {
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements nvtqt and kxhcr; the readonly fields are set only in the constructor and are
    /// shared by every call to gwtdu on this instance.
    /// </summary>
    internal class mbbkt : nvtqt, kxhcr {
        /// <summary>
        /// Passed as the first constructor argument of zbuhz together with createPooledChannel;
        /// each gwtdu call creates its own pool.
        /// </summary>
        const int PoolCapacity = 5;
        /// <summary>
        /// Handed to fgdaz, along with the pool itself, each time a pooled channel is taken from
        /// the pool.
        /// </summary>
        const int PooledChannelMode = 1;
        readonly mlkqg messageDecoder;
        readonly tbtsy sendSynchronizer;
        readonly aegoi connectionStateFactory;
        readonly tiyya extensionProcessor;
        readonly vqmng recordReader;
        readonly oxssu recordProtection;
        bool disposed; // if DisposeAsync has been called

        readonly nlhgh stateTransitions;
        readonly mdwyw recordProvider;
        readonly mdwyw extensionProvider;

        static readonly Func<olezt> createPooledChannel = olezt.xmmcy;

        /// <summary>
        /// Channel variant whose amdra override calls xmbxg.ocmym; gwtdu creates at most one per
        /// kind qltvh.kuaom and qltvh.heitg for each connection and reuses it.
        /// </summary>
        sealed class DedicatedChannel : olezt {
            public DedicatedChannel(int id, string name, ewqgn kind, bool pooled, lmfev log)
                : base(id, name, kind, pooled, log) {
                }

            protected override void amdra() {
                xmbxg.ocmym();
            }
        }

        /// <summary>
        /// A null factory throws before anything is allocated. Each provider is created before the
        /// object that takes it, and createProvider runs twice, so records and extensions get
        /// separate provider instances that nlbat disposes one by one.
        /// </summary>
        public mbbkt(aegoi handshakeConnectionStateFactory) {
            if (handshakeConnectionStateFactory == null) {
                throw new ArgumentNullException(nameof(handshakeConnectionStateFactory));
            }

            recordProtection = new oxssu(new xyahg());
            recordProvider = createProvider();
            recordReader = new vqmng(recordProvider);
            connectionStateFactory = handshakeConnectionStateFactory;
            extensionProvider = createProvider();
            extensionProcessor = createExtensionProcessor(extensionProvider);
            messageDecoder = new mlkqg();
            sendSynchronizer = new tbtsy();
            stateTransitions = new dbgen();
        }

        /// <summary>
        /// Returns gxrzd.kpzqg for every message; used as the callback for the channel and for all
        /// three send delegates.
        /// </summary>
        static readonly Func<wahgh, evwxl, System.Threading.Tasks.Task> noOpCallback = (message, context) => gxrzd.kpzqg;
        /// <summary>
        /// Created once during type initialization with a qovuu factory; ljiuj returns this same
        /// instance on every call, so disposing it affects every caller of ljiuj.
        /// </summary>
        static readonly nvtqt defaultInstance = new mbbkt(new qovuu());
        public static nvtqt ljiuj {
            get {
                return defaultInstance;
            }
        }
        /// <summary>
        /// The disposed check runs before the null checks, so a disposed instance is reported even
        /// when arguments are also null.
        /// </summary>
        public dxkoj gwtdu(kgcaa lowerLayerChannel, int id, lmfev log, wjzls channelSettings) {
            yqgju();

            if (lowerLayerChannel == null)
                throw new ArgumentNullException(nameof(lowerLayerChannel));
            if (log == null)
                throw new ArgumentNullException(nameof(log));
            if (channelSettings == null)
                throw new ArgumentNullException(nameof(channelSettings));

            zbuhz<olezt> channelPool = new zbuhz<olezt>(PoolCapacity, createPooledChannel);
            olezt firstDedicatedChannel = null, secondDedicatedChannel = null;
            // Kinds kuaom and heitg each get one dedicated channel, created on first request by
            // the ?? assignment and returned again on later requests; every other kind takes a
            // channel from the pool via arrpo and reinitializes it with fgdaz.
            Func<ewqgn, evwxl> channelSelector = kind => {
                switch (kind.utara) {
                    case qltvh.kuaom:
                        firstDedicatedChannel = firstDedicatedChannel ?? createDedicatedChannel(id, log, kind);
                        return firstDedicatedChannel;
                    case qltvh.heitg:
                        secondDedicatedChannel = secondDedicatedChannel ?? createDedicatedChannel(id, log, kind);
                        return secondDedicatedChannel;
                    default:
                        var pooledChannel = channelPool.arrpo();
                        pooledChannel.fgdaz(id, "TLS 1.3", kind, false, log, PooledChannelMode, channelPool);
                        return pooledChannel;
                }
            };

            // Uses latsi only when upeyt equals ectur.lqnch and bxohw in every other case.
            var connectionState = channelSettings.upeyt != ectur.lqnch ? connectionStateFactory.bxohw(id, channelSettings.fatic, log) : connectionStateFactory.latsi(id, channelSettings.fatic, log);
            var readRecords = fafpp.djfce(lowerLayerChannel);
            var processApplicationData = xhorw.mnmtc(lowerLayerChannel, log);
            var validateApplicationData = tofnp.qcxpw(recordProtection, channelSettings, log);
            var parseRecords = sxfbl.pvfuh(recordReader, log);
            var channel = new qywqm(new kgmmw(id, () => gxrzd.kpzqg, channelSelector, noOpCallback, channelSettings, log));
            var applyConnectionState = lsbku.jtisn(connectionState, connectionStateFactory, stateTransitions);
            var protocolVersion = nanwb.gvymh(channelSettings.upeyt);
            var checkOutgoingMessages = vzywl.lhjlz(protocolVersion);
            var checkIncomingMessages = vzywl.dbvhw(protocolVersion);
            // Fills in a default vqnyo on the caller's settings object so that Value() below has a
            // value to read; this change remains on channelSettings.fatic after the call.
            if (channelSettings.fatic.jwzik.NoValue)
                channelSettings.fatic.jwzik = new vqnyo();
            var handshakeCompletion = new xxgns(channel, channel.oyzzz, channelSettings.upeyt, channelSettings.fatic.jwzik.Value(), true);
            var decodeMessage = jqfzz.ejxpp(messageDecoder, log);
            // sendMessage, sendApplicationData and sendHandshakeData all come from the same
            // factory and share sendSynchronizer, which is per mbbkt, so sends from every channel
            // this instance builds go through one synchronizer.
            var sendMessage = wsrrv.yrxmk<ztsuh>(channel, noOpCallback, sendSynchronizer, log);
            var unexpectedMessageHandler = excpm.awvul(false);
            var extensionReader = yxjay.ceeol(extensionProcessor, log);
            var applyKeyUpdate = rrxva.yfvgp(channel);
            var responseHandler = excpm.uymps(false);
            var finishedHandler = excpm.ncyik();
            // The lambda reads gzghf each time it is called rather than once here.
            var awaitHandshake = xipgw.ncxru(() => handshakeCompletion.gzghf);
            var sendApplicationData = wsrrv.yrxmk<yuvyt>(channel, noOpCallback, sendSynchronizer, log);
            Func<enxxq<yuvyt>, njvcl, evwxl, Task<rwnod<njvcl, enxxq<yuvyt>>>> sendHandshakeData = wsrrv.yrxmk<yuvyt>(channel, noOpCallback, sendSynchronizer, log);
            var renegotiationData = new ttstt();
            var handshake = new ijegk(log, readRecords, parseRecords, awaitHandshake, extensionReader, applyConnectionState, applyKeyUpdate, sendHandshakeData, decodeMessage, sendMessage, responseHandler, finishedHandler, unexpectedMessageHandler, checkOutgoingMessages, checkIncomingMessages, renegotiationData);

            var receiveHandshake = createHandshakeReceiver(handshake);
            var receiveApplicationData = createApplicationDataReceiver(log, validateApplicationData, processApplicationData, sendApplicationData);
            var processFragment = createFragmentProcessor(handshake);
            // The pipeline is installed on the channel before dxkoj is returned, so the caller
            // never receives a channel without receivers.
            var pipeline = new qywqm.shfpe(handshakeCompletion, receiveHandshake, receiveApplicationData, processFragment);
            channel.neyjn(pipeline);
            return new dxkoj(channel, channel, handshakeCompletion, renegotiationData);
        }

        static DedicatedChannel createDedicatedChannel(int id, lmfev log, ewqgn kind)
            => new DedicatedChannel(id, "TLS 1.3", kind, false, log);

        /// <summary>
        /// readState, parseState and pendingMessage live in the closure and carry over between
        /// calls of the returned delegate, so each delegate serves one handshake. Each call reads
        /// (jtube), parses (lrjrb) and assembles (hnboz) in a loop, returning the first failure,
        /// then dispatches on the message kind.
        /// </summary>
        static Func<enxxq<lyncd>, evwxl, Task<enxxq<yuvyt>>> createHandshakeReceiver(ijegk handshake) {
            var readState = default(fafpp.tmfwb);
            sxfbl.rngua parseState = null;
            nfyxl pendingMessage = null;
            var handshakeState = handshake.hxlpm;
            return async (input, context) => {
                // Clearing the flag and reply at the start keeps a reply from an earlier call from
                // being returned again.
                handshakeState.vzhdh = false;
                handshakeState.dyuco = null;
                try {
                    // Starts as the shared state in success form, so a case that leaves outcome
                    // unchanged (such as jumfq) continues the loop when vzhdh is false.
                    var outcome = (enxxq<ttstt>) handshakeState;
                    while (true) {
                        var received = await handshake.jtube(input.oxhih, readState, context).ConfigureAwait(false);
                        // Read state is stored before the failure check, while parse state below
                        // is stored only after it, so a failed parse keeps the previous
                        // parseState.
                        readState = received.rbfzi;
                        if (received.brkyv.upylm)
                            return (enxxq<yuvyt>) received.brkyv.spvvk;

                        var parsed = handshake.lrjrb(received.brkyv.oxhih, parseState, context);
                        if (parsed.brkyv.upylm)
                            return (enxxq<yuvyt>) parsed.brkyv.spvvk;
                        parseState = parsed.rbfzi;

                        var assembled = handshake.hnboz(parsed.brkyv, pendingMessage, context);
                        pendingMessage = assembled.rbfzi;
                        if (assembled.brkyv.upylm)
                            return (enxxq<yuvyt>) assembled.brkyv.spvvk;

                        var message = assembled.brkyv.oxhih;
                        switch (message.lyxka) {
                            case idujr.ckfrg: {
                                // A failed reply becomes the outcome and is sent as an error
                                // below; a successful one sets vzhdh and dyuco so the loop ends
                                // and returns it.
                                var reply = handshake.kbwqg(message, njvcl.hxcng, context).brkyv;
                                if (reply.upylm) {
                                    outcome = weexc.xpkin<ttstt>(reply.spvvk);
                                    break;
                                }
                                handshakeState.vzhdh = true;
                                handshakeState.dyuco = reply.oxhih;
                                break;
                            }
                            case idujr.jumfq:
                                handshakeState.vzhdh = false;
                                break;
                            case idujr.raham:
                                outcome = await respondToMessageAsync(context, (enxxq<nfyxl>) message, handshake).ConfigureAwait(false);
                                break;
                            case idujr.nqlwy:
                                outcome = await processMessageFragmentsAsync(context, message, handshake).ConfigureAwait(false);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        // Loops while the outcome is a success with no reply pending. A failure is
                        // sent through ogvar and then returned; otherwise the pending dyuco is
                        // returned as a success.
                        if (outcome.htgty && !outcome.oxhih.vzhdh)
                            continue;
                        if (outcome.upylm) {
                            var error = new enxxq<yuvyt>(outcome.spvvk);
                            await handshake.ogvar(error, njvcl.hxcng, context).ConfigureAwait(false);
                            return error;
                        }

                        return weexc.jelqm<yuvyt>(outcome.oxhih.dyuco);
                    }
                } catch (Exception ex) {
                    var failure = ndybg.kbcei<yuvyt>(ex, input.oxhih, handshake.bodyn);
                    await handshake.ogvar(failure, njvcl.hxcng, context).ConfigureAwait(false);
                    return failure;
                }
            };
        }
        /// <summary>
        /// Splits the message with dokio, keeping the split state in hqcay. Fragments run in order:
        /// the first failure is returned, a success fragment whose onaag.zatrk is zutnx.ietef ends
        /// with vzhdh false, and each other fragment goes through processFragmentAsync until one
        /// fails or leaves a reply pending.
        /// </summary>
        static async Task<enxxq<ttstt>> processMessageFragmentsAsync(evwxl context, nfyxl message, ijegk handshake) {
            var handshakeState = handshake.hxlpm;
            var split = handshake.dokio(message, handshakeState.hqcay, context);
            handshakeState.hqcay = split.rbfzi;
            foreach (var fragment in split.xkuuc) {
                if (fragment.upylm)
                    return (enxxq<ttstt>) fragment.spvvk;

                if (fragment.htgty && fragment.oxhih.onaag.zatrk == zutnx.ietef) {
                    handshakeState.vzhdh = false;
                    return handshakeState;
                }

                var fragmentResult = await processFragmentAsync(fragment, context, handshake).ConfigureAwait(false);
                if (fragmentResult.upylm || fragmentResult.oxhih.vzhdh)
                    return fragmentResult;
            }

            // Reached when the fragments run out without any of those exits, which includes an
            // empty split.
            throw new Rebex.Net.Tls13.Tls13Exception("TLS 1.3 - Unexpected error.");
        }
        static async Task<enxxq<ttstt>> respondToMessageAsync(evwxl context, enxxq<nfyxl> message, ijegk handshake) {
            var handshakeState = handshake.hxlpm;
            // The flag is set before sending, so it stays true even when the send or the response
            // step fails and that failure is returned.
            handshakeState.vzhdh = true;
            var sent = await handshake.bvtaz(handshake.rxdfl(message), njvcl.hxcng, context).ConfigureAwait(false);
            if (sent.brkyv.upylm)
                return (enxxq<ttstt>) sent.brkyv.spvvk;

            var response = handshake.btedx(sent.brkyv.oxhih, njvcl.hxcng, context).brkyv;
            if (response.upylm)
                return (enxxq<ttstt>) response.spvvk;

            handshakeState.dyuco = response.oxhih;
            return handshakeState;
        }
        /// <summary>
        /// Shares processFragmentAsync with the handshake receiver, so fragments arriving either
        /// way change the same hxlpm state.
        /// </summary>
        static Func<enxxq<ekxze>, evwxl, Task<enxxq<ttstt>>> createFragmentProcessor(ijegk handshake) => (fragment, context) => processFragmentAsync(fragment, context, handshake);
        /// <summary>
        /// Runs the checked fragment through the state transition (jhbnv with bvayt), a second
        /// check (dcfxa), the key update (iswsg with izigo) and finally fgxhg. bvayt is stored
        /// after its success check and izigo after both of its failure checks, so a failed step
        /// leaves the stored state of that step as it was.
        /// </summary>
        static async Task<enxxq<ttstt>> processFragmentAsync(enxxq<ekxze> fragment, evwxl context, ijegk handshake) {
            var handshakeState = handshake.hxlpm;
            var checkedFragment = handshake.cffyg(fragment, njvcl.hxcng, context);
            var stateResult = weexc.ngzau<ekxze, jsmof, rwnod<jsmof, enxxq<lygyn>>>(checkedFragment.brkyv, handshake.jhbnv, handshakeState.bvayt);
            if (!stateResult.htgty)
                return (enxxq<ttstt>) stateResult.spvvk;

            handshakeState.bvayt = stateResult.oxhih.rbfzi;
            var transition = stateResult.oxhih.brkyv;
            if (transition.upylm)
                return (enxxq<ttstt>) transition.spvvk;

            var checkedTransition = handshake.dcfxa(transition, njvcl.hxcng, context);
            var keyUpdate = weexc.ngzau<lygyn, rrxva.qdacc, rwnod<rrxva.qdacc, enxxq<lygyn>>>(checkedTransition.brkyv, handshake.iswsg, handshakeState.izigo);
            if (keyUpdate.upylm)
                return (enxxq<ttstt>) keyUpdate.spvvk;
            if (keyUpdate.oxhih.brkyv.upylm)
                return (enxxq<ttstt>) keyUpdate.oxhih.brkyv.spvvk;

            handshakeState.izigo = keyUpdate.oxhih.rbfzi;
            // Pending tasks in swxeu are awaited only when there are any; exceptions from them are
            // caught here and handed to mvphh.cgqfx, and the finishing step below runs afterwards.
            if (handshakeState.izigo.swxeu.Count > 0) {
                try {
                    await gxrzd.omxwk(handshakeState.izigo.swxeu).ConfigureAwait(false);
                } catch (Exception ex) {
                    mvphh.cgqfx(ex);
                }
            }

            var finished = weexc.ukron<lygyn, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>>(keyUpdate.oxhih.brkyv, handshake.fgxhg, njvcl.hxcng, context);

            if (!finished.htgty)
                return (enxxq<ttstt>) finished.spvvk;
            // The handshake state changes only when all three success checks pass; a failure
            // of the finishing step is returned, and otherwise it is returned as it was.
            if (finished.oxhih.sdvqi) {
                if (finished.oxhih.brkyv.upylm)
                    return (enxxq<ttstt>) finished.oxhih.brkyv.spvvk;
                if (finished.oxhih.brkyv.htgty) {
                    var reply = finished.oxhih.brkyv.oxhih;
                    // A null reply leaves vzhdh false, so the handshake receiver keeps reading
                    // instead of returning.
                    handshakeState.vzhdh = reply != null;
                    handshakeState.dyuco = reply;
                }
            }

            return handshakeState;
        }
        /// <summary>
        /// processingState lives in the closure and carries over between calls. A failed input or
        /// failed validation is sent through send and then returned as a failure; a success is
        /// passed to process with the stored state, which is then replaced by the state process
        /// returns.
        /// </summary>
        Func<enxxq<hriac>, evwxl, Task<enxxq<yuvyt>>> createApplicationDataReceiver(lmfev log, dpcen<hriac, enxxq<hriac>> validate, Func<hriac, xhorw.mrdkr, evwxl, Task<rwnod<xhorw.mrdkr, yuvyt>>> process, Func<enxxq<yuvyt>, njvcl, evwxl, Task<rwnod<njvcl, enxxq<yuvyt>>>> send) {
            var processingState = default(xhorw.mrdkr);
            return async (input, context) => {
                try {
                    if (input.upylm) {
                        await send((enxxq<yuvyt>) input.spvvk, njvcl.hxcng, context).ConfigureAwait(false);
                        return weexc.xpkin<yuvyt>(input.spvvk);
                    }

                    var validated = validate(input.oxhih);
                    if (validated.upylm) {
                        await send((enxxq<yuvyt>) validated.spvvk, njvcl.hxcng, context).ConfigureAwait(false);
                        return weexc.xpkin<yuvyt>(validated.spvvk);
                    }

                    var processed = await process(validated.oxhih, processingState, context).ConfigureAwait(false);
                    processingState = processed.rbfzi;
                    return weexc.jelqm<yuvyt>(processed.brkyv);
                } catch (Exception ex) {
                    // Unlike the handshake receiver, this uses the log given to gwtdu when
                    // building the failure, then sends and returns it.
                    var failure = ndybg.kbcei<yuvyt>(ex, input.oxhih, log);
                    await send(failure, njvcl.hxcng, context).ConfigureAwait(false);
                    return failure;
                }
            };
        }

        /// <summary>
        /// disposed is set only after nlbat completes, so if nlbat throws the instance is not
        /// marked disposed.
        /// </summary>
        async public System.Threading.Tasks.Task DisposeAsync() {
            await nlbat().ConfigureAwait(false);
            disposed = true;
        }

        /// <summary>
        /// Disposes record protection, both providers and the connection state factory, then
        /// returns gxrzd.kpzqg, the same value noOpCallback returns.
        /// </summary>
        protected virtual System.Threading.Tasks.Task nlbat() {
            recordProtection.Dispose();
            recordProvider.Dispose();
            extensionProvider.Dispose();
            connectionStateFactory.Dispose();
            return gxrzd.kpzqg;
        }

        /// <summary>
        /// Called at the start of gwtdu; when disposed is set, the type is passed to mvphh.vatvz.
        /// </summary>
        protected void yqgju() {
            if (disposed) {
                // object is disposed
                mvphh.vatvz(GetType());
            }
        }

        /// <summary>
        /// The ten handlers, each keyed by a different zutnx value, and the mobso wrapper all
        /// receive the same pidtv instance and provider, so state put into sharedContext by one
        /// handler is visible to the others.
        /// </summary>
        static tiyya createExtensionProcessor(mdwyw provider) {

            var sharedContext = new pidtv();

            var handlers = new Dictionary<zutnx, tiyya>
                                 {
                                     {
                                         zutnx.mitwd,
                                         new mylhk(sharedContext, provider)
                                     },

                                     {
                                         zutnx.mpvzw,
                                         new hrgeu(sharedContext, provider)
                                     },

                                     {
                                         zutnx.nafnd,
                                         new jhott(sharedContext, provider)
                                     },

                                     {
                                         zutnx.qdqfo,
                                         new ghait(sharedContext, provider)
                                     },

                                     {
                                         zutnx.xqjsn,
                                         new ppawh(sharedContext, provider)
                                     },

                                     {
                                         zutnx.voxnn,
                                         new ipgyc(sharedContext, provider)
                                     },

                                     {
                                         zutnx.ojphf,
                                         new hhuez(sharedContext, provider)
                                     },

                                     {
                                         zutnx.avyph,
                                         new lrefn(sharedContext, provider)
                                     },

                                     {
                                         zutnx.eymap,
                                         new cdhwn(sharedContext, provider)
                                     },

                                     {
                                         zutnx.wizja,
                                         new pakge(sharedContext, provider)
                                     }
                                 };
            return new mobso(handlers, sharedContext, provider);
        }

        /// <summary>
        /// Checks htqxy.zihfp on every call, returning rfrkf when it is true and xftwb otherwise.
        /// </summary>
        static mdwyw createProvider()
            => htqxy.zihfp ? (mdwyw) new rfrkf() : new xftwb();
    }
}
