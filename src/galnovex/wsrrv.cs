/*
 * Send step (yrxmk): serializes and sends messages over the channel; a failed handshake is answered
 * with an alert.
 */
namespace galnovex {
    /// <summary>
    /// Auxiliary methods.
    /// </summary>
    internal static class wsrrv {
        /// <returns>
        /// A function that responses to failed handshake or serializes alert and sends it over to <paramref name="mainChannel"/>.
        /// </returns>
        public static System.Func<enxxq<TRight>, njvcl, evwxl, System.Threading.Tasks.Task<rwnod<njvcl, enxxq<TRight>>>> yrxmk<TRight>(qinkx mainChannel, System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler, tbtsy alertSerializer, lmfev log) {
            wsrrv.AlertClosure<TRight> closure = new wsrrv.AlertClosure<TRight>() { log = log, alertSerializer = alertSerializer, mainChannel = mainChannel };
            if (closure.mainChannel == null) {
                throw new System.ArgumentNullException("mainChannel");
            }
            if (closure.alertSerializer == null) {
                throw new System.ArgumentNullException("alertSerializer");
            }
            if (closure.log == null) {
                throw new System.ArgumentNullException("log");
            }
            // When no error handler is given, a shared handler that does nothing is used, so later
            // calls never need a null check.
            System.Func<wahgh, evwxl, System.Threading.Tasks.Task> handler = errorHandler ?? wsrrv.NoOpHandler<TRight>.cachedHandler ?? (wsrrv.NoOpHandler<TRight>.cachedHandler = new System.Func<wahgh, evwxl, System.Threading.Tasks.Task>(wsrrv.NoOpHandler<TRight>.Instance.Ignore));
            closure.errorHandler = mmmph.dipdb<wahgh, evwxl>(handler);
            return new System.Func<enxxq<TRight>, njvcl, evwxl, System.Threading.Tasks.Task<rwnod<njvcl, enxxq<TRight>>>>(closure.HandleAsync);
        }
        private static void LogError(lmfev log, wahgh error) {
            if (!oasry.bzpua(log, Rebex.LogLevel.Error) || mbwch.jmgyn(error)) {
                return;
            }
            if (!string.IsNullOrEmpty(error.tvmav)) {
                oasry.jvivi(log, Rebex.LogLevel.Error, "TLS", "An error occurred: {0}", error.tvmav);
            }
            // When the first error detail exists, logging stops there and the second detail is not
            // written.
            if (error.ohvti.HasValue) {
                oasry.jvivi(log, Rebex.LogLevel.Error, "TLS", "An error occurred: {0}", error.ohvti.Value());
                return;
            }
            if (error.eoszc.HasValue) {
                oasry.jvivi(log, Rebex.LogLevel.Error, "TLS", "An error occurred: {0}.", error.eoszc.Value());
            }
        }
        private static void SendAlert(twqcv<byte> data, ztsuh alert, qinkx channel, bool close, System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler) {
            wsrrv.SendContinuation continuation = new wsrrv.SendContinuation();
            continuation.errorHandler = errorHandler;
            chceu.bulpk<int, System.Threading.Tasks.Task>(channel.jlniv(new ckebz(data, idujr.raham, new rhmoy<object>(alert)), rhmoy<vnjnr>.tlfzp, rhmoy<vnjnr>.tlfzp, close), new System.Func<System.Threading.Tasks.Task<int>, System.Threading.Tasks.Task>(continuation.OnSendCompletedAsync));
        }
        private static twqcv<byte> SerializeAlert(ztsuh alert, tbtsy serializer) {
            using (ddacc writer = rfrkf.EmptyByteStream.zvdwn()) {
                serializer.wnsjb(alert, writer);
                return writer.vgtka();
            }
        }
        [System.Serializable]
        private sealed class NoOpHandler<T0> {
            public static System.Func<wahgh, evwxl, System.Threading.Tasks.Task> cachedHandler;
            public static readonly wsrrv.NoOpHandler<T0> Instance = new wsrrv.NoOpHandler<T0>();
            public NoOpHandler() {
            }
            internal System.Threading.Tasks.Task Ignore(wahgh error, evwxl context) {
                return gxrzd.kpzqg;
            }
        }
        private sealed class AlertClosure<T0> {
            public lmfev log;
            public tbtsy alertSerializer;
            public qinkx mainChannel;
            public System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler;
            public AlertClosure() {
            }
            internal async System.Threading.Tasks.Task<rwnod<njvcl, enxxq<T0>>> HandleAsync(enxxq<T0> result, njvcl state, evwxl context) {
                System.Exception failure = null;
                try {
                    // Successful results pass through unchanged. Only failures that pass both
                    // error checks are logged and may lead to an alert.
                    if (result.htgty) {
                        return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
                    }
                    wahgh error = result.spvvk;
                    if (!mbwch.eyrym(error) || !error.kftcb()) {
                        return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
                    }
                    wsrrv.LogError(log, error);
                    // Some errors are logged but no alert is sent to the peer.
                    if (mbwch.zvkkj(error)) {
                        return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
                    }
                    ztsuh alert = mbwch.tdygf(error);
                    // Whether the channel closes after the alert depends on the error. Logging is
                    // skipped for the same kind of error.
                    bool close = mbwch.jmgyn(error);
                    // The alert is started and not awaited here. A failed send is reported later
                    // through the continuation.
                    wsrrv.SendAlert(wsrrv.SerializeAlert(alert, alertSerializer), alert, mainChannel, close, errorHandler);
                    await errorHandler.Invoke(error, context).ConfigureAwait(false);
                }
                catch (System.Exception ex) {
                    mvphh.cgqfx(ex);
                    failure = ex;
                }
                if (failure != null) {
                    await errorHandler.Invoke((wahgh) failure, context).ConfigureAwait(false);
                }
                return sycfb.rkstu<enxxq<T0>, njvcl>(njvcl.hxcng, result);
            }
        }
        private sealed class SendContinuation {
            public System.Func<wahgh, evwxl, System.Threading.Tasks.Task> errorHandler;
            public SendContinuation() {
            }
            internal async System.Threading.Tasks.Task OnSendCompletedAsync(System.Threading.Tasks.Task<int> sendTask) {
                // Only a faulted send is reported. A completed or cancelled send is ignored.
                if (!sendTask.IsFaulted) {
                    return;
                }
                mvphh.cgqfx(sendTask.Exception);
                await errorHandler.Invoke((wahgh) (System.Exception) sendTask.Exception, (evwxl) uupjv.zshma).ConfigureAwait(false);
            }
        }
    }
}
