/*
 * Runs a TLS 1.3 channel whose sending, receiving and handshake-message processing are done by
 * three callbacks and a handshake controller. These are handed over together in a shfpe and
 * installed by neyjn before any traffic. Receives pass through rwrde or oyzzz under receiveLock
 * and sends pass through kpkbq under sendLock. Both take actorLock only for short sections that
 * build requests, update rcavs or feed callback results to shsrf, and where two locks nest,
 * actorLock is always the inner one. ywxum tears the channel down once: it shuts down, releases
 * buffers, cancels pending items and disposes the locks.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net.Tls13;

namespace galnovex
{
    internal class qywqm : nhdrk
    {
        /// <summary>
        /// Bundles the four collaborators that neyjn installs; the setters are private, so only the
        /// constructor fills them.
        /// </summary>
        public struct shfpe
        {
            /// <summary>
            /// Throws ArgumentNullException if any argument is null, checking the send, receive,
            /// handshake-processing and controller arguments in that order, so with several nulls
            /// the send callback is reported. default(shfpe) skips these checks and leaves every
            /// property null.
            /// </summary>
            public shfpe(oinur p0, Func<enxxq<lyncd>, evwxl, Task<enxxq<yuvyt>>> p1, Func<enxxq<hriac>, evwxl, Task<enxxq<yuvyt>>> p2, Func<enxxq<ekxze>, evwxl, Task<enxxq<ttstt>>> p3)
            {
                // Assigning default first meets the C# rule that a struct constructor must
                // definitely assign this before any property setter runs.
                this = default(shfpe);
                if (p2 == null)
                {
                    throw new ArgumentNullException("sendFunc");
                }
                if (p1 == null)
                {
                    throw new ArgumentNullException("receiveFunc");
                }
                if (p3 == null)
                {
                    throw new ArgumentNullException("processHandshakeMessageFunc");
                }
                if (p0 == null)
                {
                    throw new ArgumentNullException("handshakeController");
                }
                zeief = p2;
                mwobo = p1;
                stjoc = p3;
                nnfjc = p0;
            }
            public Func<enxxq<hriac>, evwxl, Task<enxxq<yuvyt>>> zeief { get; private set; }

            public Func<enxxq<lyncd>, evwxl, Task<enxxq<yuvyt>>> mwobo { get; private set; }

            public Func<enxxq<ekxze>, evwxl, Task<enxxq<ttstt>>> stjoc { get; private set; }

            public oinur nnfjc { get; private set; }
        }

        /// <summary>
        /// The new modifier hides a same-named constant in nhdrk; the text matches what necah
        /// returns and what ToString prints.
        /// </summary>
        public new const string dhhgj = "TlsSimpleDataFlowChannel 1.3";

        /// <summary>
        /// Every log line written during ywxum uses this level.
        /// </summary>
        private const LogLevel ShutdownLogLevel = 0;

        /// <summary>
        /// Maps a handshake-processing result to its dyuco payload, so oyzzz can turn the
        /// callback's enxxq&lt;ttstt&gt; into the enxxq&lt;yuvyt&gt; that shsrf takes.
        /// </summary>
        private static readonly dpcen<ttstt, yuvyt> payloadSelector = (ttstt p) => p.dyuco;

        /// <summary>
        /// Guards short sections that build requests, read or replace rcavs, or pass results to
        /// shsrf; bgwud also holds it across two awaits.
        /// </summary>
        private readonly arhiq actorLock;

        /// <summary>
        /// Held by rwrde and oyzzz for their whole run, including the receive or handshake
        /// callback.
        /// </summary>
        private readonly arhiq receiveLock;

        /// <summary>
        /// Held by kpkbq for the whole send, including the send callback, so sends never overlap.
        /// </summary>
        private readonly arhiq sendLock;

        /// <summary>
        /// Created once and reinitialized by byohp on every use; sendRequest below is handled the
        /// same way by doxaa.
        /// </summary>
        private readonly lyncd receiveRequest;

        private readonly hriac sendRequest;

        private oinur handshakeController;

        private Func<enxxq<hriac>, evwxl, Task<enxxq<yuvyt>>> sendFunc;

        private Func<enxxq<lyncd>, evwxl, Task<enxxq<yuvyt>>> receiveFunc;

        private Func<enxxq<ekxze>, evwxl, Task<enxxq<ttstt>>> processHandshakeMessageFunc;

        protected override bool cautd
        {
            get
            {
                return false;
            }
        }

        public override string necah
        {
            get
            {
                return "TlsSimpleDataFlowChannel 1.3";
            }
        }

        public qywqm(kgmmw p0)
            : base(p0)
        {
            actorLock = new arhiq();
            receiveLock = new arhiq();
            sendLock = new arhiq();
            receiveRequest = lyncd.gcbtt();
            sendRequest = hriac.vmbcu();
        }


        /// <summary>
        /// qfijo is read under actorLock, so no other actorLock section can change state while it
        /// runs.
        /// </summary>
        public override async Task<int> duapl()
        {
            using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
            {
                return qfijo();
            }
        }

        /// <summary>
        /// Must run before any send, receive or handshake path, because those invoke the stored
        /// callbacks and controller directly and would hit null otherwise. The callbacks are stored
        /// before the two sjsom calls.
        /// </summary>
        public void neyjn(shfpe p0)
        {
            handshakeController = p0.nnfjc;
            receiveFunc = p0.mwobo;
            sendFunc = p0.zeief;
            processHandshakeMessageFunc = p0.stjoc;
            sjsom.zkpmh();
            sjsom.fcqyu();
        }

        /// <summary>
        /// Processes one incoming handshake message. Under receiveLock the handshake callback runs,
        /// its result is mapped through payloadSelector and handed to shsrf under actorLock, and a
        /// result without htgty returns -1 while still inside receiveLock.
        /// </summary>
        public async Task<int> oyzzz(enxxq<ekxze> p0, evwxl p1)
        {
            swaka request = p1.xmbxg as swaka;
            using (await receiveLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
            {
                enxxq<yuvyt> enxxq = weexc.ynenz(await processHandshakeMessageFunc(p0, p1).ConfigureAwait(continueOnCapturedContext: false), payloadSelector);
                using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
                {
                    await shsrf(enxxq, p1).ConfigureAwait(continueOnCapturedContext: false);
                }
                if (!enxxq.htgty)
                {
                    return -1;
                }
            }
            // receiveLock has already been released when zncnx runs; -2 is the same value on which
            // rwrde repeats its receive loop.
            if (request.eoepq == -2)
            {
                await zncnx(ynpzj.rnyvu).ConfigureAwait(continueOnCapturedContext: false);
            }
            // Read again after zncnx, so the returned value is whatever the request holds at that
            // point.
            return request.eoepq.Value;
        }

        public override string ToString()
        {
            return vsbil.necsc("Name: {0} - ConnectionId: {1} - RequestId {2}", "TlsSimpleDataFlowChannel 1.3", tpnxr, fkgyk);
        }

        /// <summary>
        /// actorLock stays held until both p0.flznx and the p1 task finish, so no other actorLock
        /// section of this channel runs in between.
        /// </summary>
        protected override async Task<int> bgwud(yuvyt p0, fifjs<int> p1, ynpzj p2)
        {
            using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
            {
                await p0.flznx(this).ConfigureAwait(continueOnCapturedContext: false);
                return await p1.qqeqn.ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        /// <summary>
        /// Takes its locks with p2, so waiting for them can be cancelled. Each pass builds a fresh
        /// request under actorLock from the current rcavs. If that request has no bedll, its ecreu
        /// is returned without calling the receive callback; otherwise ceojl receives, and -2
        /// starts another pass. For example, results of -2 and then 0 return 0 after two calls.
        /// </summary>
        protected override async Task<int> rwrde(twqcv<byte> p0, ynpzj p1, CancellationToken p2, TimeSpan p3)
        {
            using (await receiveLock.kvtrw(p2).ConfigureAwait(continueOnCapturedContext: false))
            {
                int num;
                do
                {
                    nhdrk.skhup request;
                    using (await actorLock.kvtrw(p2).ConfigureAwait(continueOnCapturedContext: false))
                    {
                        request = meiqo(p0, rcavs, null, p2, p3);
                    }
                    if (request.bedll == null)
                    {
                        return request.ecreu;
                    }
                    num = await ceojl(weexc.jelqm(request.bedll), request.tyflb).ConfigureAwait(continueOnCapturedContext: false);
                }
                while (num == -2);
                return num;
            }
        }

        /// <summary>
        /// For the two utara kinds, pending fglpa messages go to SendHandshakeMessagesAsync and
        /// everything else goes to the base. The catch only sees synchronous throws, such as an
        /// InvalidCastException when p0 is not an fvbxk; faults inside the returned task are not
        /// wrapped here.
        /// </summary>
        protected override Task ptjzj(yuvyt p0, evwxl p1)
        {
            try
            {
                if (p1.xmbxg.utara == qltvh.kuaom || p1.xmbxg.utara == qltvh.eaokf)
                {
                    fvbxk fvbxk = (fvbxk)p0;
                    if (fvbxk.fglpa.Count > 0)
                    {
                        return SendHandshakeMessagesAsync(fvbxk, p1);
                    }
                }
                return base.ptjzj(p0, p1);
            }
            catch (Exception p2)
            {
                throw Tls13Exception.CreateGeneralTls13Exception(p2);
            }
        }

        /// <summary>
        /// With no fglpa messages, xgjov runs directly; otherwise SendHandshakeMessagesAsync
        /// handles both the messages and the conditional xgjov call.
        /// </summary>
        protected Task nzvgj(fvbxk p0, evwxl p1)
        {
            if (p0.fglpa.Count <= 0)
            {
                return xgjov(p0);
            }
            return SendHandshakeMessagesAsync(p0, p1);
        }

        /// <summary>
        /// The base handling completes before the handshake controller is given anything built from
        /// p0.
        /// </summary>
        protected override async Task lqhde(wahgh p0, swaka p1, evwxl p2)
        {
            await base.lqhde(p0, p1, p2).ConfigureAwait(continueOnCapturedContext: false);
            await handshakeController.fqwiz(weexc.xpkin<fvbxk>(p0), p2).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// The request is built under actorLock from rcavs, and the send callback runs without that
        /// lock. Only after the send returns is rcavs replaced with p2.xnqxj(rcavs); if the send
        /// throws, rcavs keeps its earlier value.
        /// </summary>
        protected override async Task<int> kpkbq(ckebz p0, rhmoy<vnjnr> p1, rhmoy<vnjnr> p2, bool p3)
        {
            using (await sendLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
            {
                try
                {
                    nhdrk.iljks request;
                    using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
                    {
                        rhmoy<vnjnr> rhmoy = p1.xnqxj(rcavs);
                        request = tqsqe(p0, rhmoy, null, CancellationToken.None);
                    }
                    // The explicit cast throws if ijybm is not an enxxq<hriac>.
                    Task<int> task = gggjo((enxxq<hriac>)request.ijybm, request.delbf);
                    uxwxe.htccl(task);
                    int result = await task.ConfigureAwait(continueOnCapturedContext: false);
                    using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
                    {
                        rcavs = p2.xnqxj(rcavs);
                    }
                    return result;
                }
                finally
                {
                    // Runs whether the send returned or threw, but only when p3 is true.
                    if (p3)
                    {
                        sjsom.ijygd();
                    }
                }
            }
        }

        /// <summary>
        /// The request is taken from p0 before the callback runs. Its eoepq, read after shsrf has
        /// handled the result, decides between returning and throwing.
        /// </summary>
        protected override async Task<int> ceojl(enxxq<lyncd> p0, evwxl p1)
        {
            lyncd request = p0.oxhih;
            enxxq<yuvyt> enxxq = await receiveFunc(p0, p1).ConfigureAwait(continueOnCapturedContext: false);
            using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
            {
                await shsrf(enxxq, p1).ConfigureAwait(continueOnCapturedContext: false);
            }
            // A receive that failed before any data was taken (the lower socket timed out or
            // broke) has no result: its error is thrown instead.
            if (!request.eoepq.HasValue && enxxq.upylm)
            {
                // A present ohvti exception is wrapped as a Tls13Exception; otherwise a new
                // Tls13Exception is built from tvmav and eoszc.
                wahgh error = enxxq.spvvk;
                throw error.ohvti.HasValue ? Tls13Exception.WrapAsTls13Exception(error.ohvti.Value()) : new Tls13Exception(error.tvmav, null, error.eoszc);
            }
            return request.eoepq.Value;
        }

        /// <summary>
        /// Returns the request's eoepq when the callback result has htgty, else -1; eoepq is read
        /// only after shsrf has handled the result under actorLock.
        /// </summary>
        protected override async Task<int> gggjo(enxxq<hriac> p0, evwxl p1)
        {
            enxxq<yuvyt> enxxq = await sendFunc(p0, p1).ConfigureAwait(continueOnCapturedContext: false);
            using (await actorLock.puzxu().ConfigureAwait(continueOnCapturedContext: false))
            {
                await shsrf(enxxq, p1).ConfigureAwait(continueOnCapturedContext: false);
            }
            if (enxxq.htgty)
            {
                return p0.oxhih.eoepq.Value;
            }
            return -1;
        }

        /// <summary>
        /// Returns the same receiveRequest on every call, so each call overwrites the previous
        /// request's state. Cancellation comes from qqeka with p3 and zrwkf. The timeout is passed
        /// as whole milliseconds: 1.5 s becomes 1500, and fractions of a millisecond are dropped by
        /// the int cast.
        /// </summary>
        protected override lyncd byohp(twqcv<byte> p0, rhmoy<vnjnr> p1, fifjs<int> p2, CancellationToken p3, TimeSpan p4, bool p5)
        {
            long num = laird();
            wslzk wslzk = nhdrk.qqeka(p3, zrwkf);
            receiveRequest.iqhtv(p0, tpnxr, num, p1, p2, wslzk.qdxck.Token, wslzk.ehogn, (int)p4.TotalMilliseconds, p5, null);
            return receiveRequest;
        }

        /// <summary>
        /// Works like byohp but on the shared sendRequest, using pqsxk instead of zrwkf and passing
        /// ytrjk.cdgcb where byohp passes the timeout.
        /// </summary>
        protected override hriac doxaa(ckebz p0, rhmoy<vnjnr> p1, fifjs<int> p2, CancellationToken p3)
        {
            long num = laird();
            wslzk wslzk = nhdrk.qqeka(p3, pqsxk);
            sendRequest.qlydc(p0, tpnxr, num, p1, p2, wslzk.qdxck.Token, wslzk.ehogn, ytrjk.cdgcb, null);
            return sendRequest;
        }

        /// <summary>
        /// When sjsom.xcdza() returns false, teardown is skipped and the existing ktojc task is
        /// returned. Failures from ShutdownAsync, wjwhs and each cwxli call are logged and
        /// swallowed, so later steps still run. Other steps are not guarded, but the finally still
        /// calls sjsom.wsnti if ktojc has not completed.
        /// </summary>
        protected override async Task<Task> ywxum()
        {
            if (!sjsom.xcdza())
            {
                return sjsom.ktojc;
            }
            try
            {
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - Shutting down.");
                try
                {
                    await ShutdownAsync().ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception p)
                {
                    hznty.okazy(ShutdownLogLevel, "TLS", p.ToString());
                }
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - Stopping communication.");
                sjsom.odtqk();
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - Scheduling cancel.");
                try
                {
                    await wjwhs().ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception p2)
                {
                    hznty.okazy(ShutdownLogLevel, "TLS", p2.ToString());
                }
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - Releasing buffers.");
                inngz();
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - Destroying schedule.");
                // xhkkx runs before Dispose, and only when rcavs holds a value.
                if (rcavs.HasValue)
                {
                    vnjnr vnjnr = rcavs.Value();
                    vnjnr.xhkkx();
                    vnjnr.Dispose();
                }
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - Canceling remaining requests.");
                // Each failure is caught inside the loop, so one failing cwxli does not skip the
                // remaining items.
                foreach (ewqgn item in yajem)
                {
                    try
                    {
                        item.cwxli();
                    }
                    catch (Exception p3)
                    {
                        hznty.okazy(ShutdownLogLevel, "TLS", p3.ToString());
                    }
                }
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - disposing Receive async lock.");
                // The locks are disposed last, after every pending item has been cancelled.
                receiveLock.Dispose();
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - disposing Send async lock.");
                sendLock.Dispose();
                hznty.okazy(ShutdownLogLevel, "TLS", "TlsSimpleDataFlowChannel - disposing Actor async lock.");
                actorLock.Dispose();
            }
            finally
            {
                if (!sjsom.ktojc.IsCompleted)
                {
                    sjsom.wsnti();
                }
            }
            return sjsom.ktojc;
        }

        /// <summary>
        /// fqwiz is awaited fully before xgjov, so the two never run at the same time.
        /// </summary>
        private async Task SendHandshakeMessagesAsync(fvbxk p0, evwxl p1)
        {
            await handshakeController.fqwiz(weexc.jelqm(p0), p1).ConfigureAwait(continueOnCapturedContext: false);
            if (!p0.qheoq.fshtj)
            {
                await xgjov(p0).ConfigureAwait(continueOnCapturedContext: false);
            }
        }
    }
}
