/*
 * Runs one delegate call on a worker thread and exposes the outcome through IAsyncResult. zigtd
 * hands Run to kcyey.bayxy. Run records the worker thread, stores the return value or the thrown
 * exception, then signals completion and invokes the callback. gasde is the check on the End side:
 * it verifies the result came from the same owner with an allowed operation id, blocks until Run
 * has finished, and returns the object so the caller can read upoxs or dkwae.
 */
using System;
using System.Threading;

namespace galnovex {
    internal class iwdkd : IAsyncResult {
        public delegate object uswrr(object obj, Enum id, object[] args);

        public int mxikr => threadId;

        public bool lfndq => flag;

        public Enum dakyb => operationId;

        public object zccni => tag;

        public object upoxs => result;

        public Exception dkwae => error;

        object IAsyncResult.AsyncState => asyncState;

        System.Threading.WaitHandle IAsyncResult.AsyncWaitHandle => completedEvent;

        /// <summary>
        /// Always false, because the work only runs inside Run.
        /// </summary>
        bool IAsyncResult.CompletedSynchronously => false;

        bool IAsyncResult.IsCompleted => isCompleted;


        private bool flag;

        private uswrr operation;

        private object owner;

        private Enum operationId;

        private object[] arguments;

        private object tag;

        private AsyncCallback callback;

        private object asyncState;

        private object result;

        private Exception error;

        private System.Threading.ManualResetEvent completedEvent;

        private int threadId;

        private bool isCompleted;

        public iwdkd(bool flag, uswrr operation, object owner, Enum operationId, object tag, AsyncCallback callback, object state, object[] arguments) {
            this.flag = flag;
            this.operation = operation;
            this.owner = owner;
            this.tag = tag;
            this.operationId = operationId;
            this.arguments = arguments;
            this.callback = callback;
            asyncState = state;
            completedEvent = new ManualResetEvent(initialState: false);
        }

        public void zigtd() {
            if (!kcyey.bayxy(new WaitCallback(Run))) {
                throw new NotSupportedException("Unable to start asynchronous operation.");
            }
        }

        private void Run(object state) {
            threadId = xevry.nrtpd;
            try {
                // Exceptions are caught and kept in error instead of escaping on the worker
                // thread, so the caller sees them after gasde.
                result = operation(owner, operationId, arguments);
            } catch (Exception ex) {
                this.error = ex;
            }
            // Completion is marked and the event set before the callback runs, so a callback that
            // calls gasde returns at once instead of waiting.
            isCompleted = true;
            completedEvent.Set();
            if (callback != null) {
                callback(this);
            }
        }

        public static iwdkd gasde(IAsyncResult asyncResult, object owner, string methodName, Enum[] operationIds) {
            iwdkd operationResult = asyncResult as iwdkd;
            // The reference comparison of owner rejects a result begun on another instance;
            // operationIds lists the ids this End method accepts.
            if (operationResult == null || operationResult.owner != owner || Array.IndexOf(operationIds, operationResult.operationId) < 0) {
                if (methodName == null) {
                    methodName = "Async";
                }
                throw new ArgumentException(vsbil.yaxws("The IAsyncResult object supplied to End{0} was not returned from the corresponding Begin{0} method on this class.", methodName), "asyncResult");
            }
            if (!operationResult.completedEvent.WaitOne()) {
                throw new NotSupportedException("Unable to finish asynchronous operation.");
            }
            return operationResult;
        }
    }
}
