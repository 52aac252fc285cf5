/*
 * Wraps Task Parallel Library calls behind one static class, so callers start work, build
 * already-finished tasks, wait on groups of tasks and bridge IAsyncResult-style begin/end pairs
 * through a single entry point. The static constructor builds the shared finished tasks and
 * delegate instances once, then enables the class and calls Initialize. BeginInvoke, Upcast and
 * FromAsync each store their inputs in a small closure object, and a method on that object later
 * completes or reports the task. BeginInvoke and Upcast hand that method to chceu.tkksy together
 * with the task it watches. EndInvoke pairs with BeginInvoke and accepts only the task BeginInvoke
 * returned.
 */
namespace galnovex {
    using System;
    using System.Diagnostics;
    using System.Security;
    using System.Threading;
    using System.Threading.Tasks;
    
    /// <summary>
    /// The debugger steps over these helpers instead of into them, so stepping through a caller
    /// stays in the caller's own code.
    /// </summary>
    [DebuggerStepThrough()]
    internal static class TaskHelper {
        
        /// <summary>
        /// IsActive compares state against these two values, and only ActiveState (1) counts as
        /// active.
        /// </summary>
        public const int InactiveState = 0;
        
        public const int ActiveState = 1;
        
        /// <summary>
        /// IsActive reads this through Interlocked, so it sees the current value across threads.
        /// </summary>
        private static int state;
        
        private static int counter;
        
        private static bool isEnabled;
        
        /// <summary>
        /// The finished tasks are created once and reused, so repeated requests for a completed,
        /// zero, true or false result allocate nothing. completedTask is really a
        /// Task&lt;object&gt; holding null.
        /// </summary>
        private static readonly Task completedTask;
        
        private static readonly Task<int> zeroTask;
        
        private static readonly Task<bool> trueTask;
        
        private static readonly Task<bool> falseTask;
        
        /// <summary>
        /// Each of these cached delegates points at the Lambdas singleton and casts its object
        /// state to one concrete type, so a state of another type throws InvalidCastException when
        /// the delegate runs.
        /// </summary>
        private static readonly Action<object> cancelSourceCallback;
        
        private static readonly Action<Task, object> disposeStateCallback;
        
        private static readonly TimerCallback timerCompleteCallback;
        
        private static readonly Func<Task, bool> isFaultedPredicate;
        
        private static readonly Func<Task, Exception> innerExceptionSelector;
        
        private static readonly Func<Task, bool> isCanceledPredicate;
        
        private static readonly Action<Task, object> setTaskResultCallback;
        
        private static readonly Type anchorType;
        
        /// <summary>
        /// Runs once before the class is first used. The cached tasks are built here, before any
        /// caller can read CompletedTask or the result properties, and Initialize runs last, after
        /// IsEnabled is already true.
        /// </summary>
        static TaskHelper() {
            state = 0;
            counter = 0;
            completedTask = FromResult<object>(null);
            zeroTask = FromResult<int>(0);
            trueTask = FromResult<bool>(true);
            falseTask = FromResult<bool>(false);
            cancelSourceCallback = new System.Action<object>(TaskHelper.Lambdas.Instance.CancelSource);
            disposeStateCallback = new System.Action<System.Threading.Tasks.Task, object>(TaskHelper.Lambdas.Instance.DisposeState);
            timerCompleteCallback = new System.Threading.TimerCallback(TaskHelper.Lambdas.Instance.CompleteSource);
            isFaultedPredicate = new System.Func<System.Threading.Tasks.Task, bool>(TaskHelper.Lambdas.Instance.IsFaulted);
            innerExceptionSelector = new System.Func<System.Threading.Tasks.Task, System.Exception>(TaskHelper.Lambdas.Instance.GetInnerException);
            isCanceledPredicate = new System.Func<System.Threading.Tasks.Task, bool>(TaskHelper.Lambdas.Instance.IsCanceled);
            setTaskResultCallback = new System.Action<System.Threading.Tasks.Task, object>(TaskHelper.Lambdas.Instance.SetTaskResult);
            anchorType = typeof(njvcl);
            IsEnabled = true;
            Initialize();
        }
        
        /// <summary>
        /// IsActive reports false whenever this is false, whatever value state holds.
        /// </summary>
        public static bool IsEnabled {
            get {
                return isEnabled;
            }
            set {
                isEnabled = value;
            }
        }
        
        public static Task Run(Action action) {
            return System.Threading.Tasks.Task.Run(action);
        }
        
        /// <summary>
        /// Unlike Task.Factory.StartNew with its defaults, this always uses the thread pool
        /// scheduler rather than TaskScheduler.Current and refuses attached children, which matches
        /// Task.Run. It still passes state through to action and to the task's AsyncState.
        /// </summary>
        public static Task StartNew(Action<object> action, object state) {
            return System.Threading.Tasks.Task.Factory.StartNew(action, state, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach, System.Threading.Tasks.TaskScheduler.Default);
        }
        
        public static Task<TResult> Run<TResult>(Func<TResult> function) {
            return System.Threading.Tasks.Task.Run<TResult>(function);
        }
        
        public static Task<TResult> StartNew<TResult>(Func<object, TResult> function, object state) {
            return System.Threading.Tasks.Task.Factory.StartNew<TResult>(function, state, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach, System.Threading.Tasks.TaskScheduler.Default);
        }
        
        /// <summary>
        /// Task.Run with a task-returning function unwraps it. The returned task completes only
        /// when the inner task does, and it takes on that task's fault or cancellation.
        /// </summary>
        public static Task RunTask(Func<Task> function) {
            return System.Threading.Tasks.Task.Run(function);
        }
        
        public static Task<TResult> RunTask<TResult>(Func<Task<TResult>> function) {
            return System.Threading.Tasks.Task.Run<TResult>(function);
        }
        
        /// <summary>
        /// The result is a faulted Task&lt;object&gt;, returned as a plain Task.
        /// </summary>
        public static Task FromException(Exception exception) {
            return FromException<object>(exception);
        }
        
        public static Task<TResult> FromException<TResult>(Exception exception) {
            return System.Threading.Tasks.Task.FromException<TResult>(exception);
        }
        
        public static Task<TResult> FromResult<TResult>(TResult result) {
            return System.Threading.Tasks.Task.FromResult<TResult>(result);
        }
        
        public static Task CompletedTask {
            get {
                return completedTask;
            }
        }
        
        /// <summary>
        /// CompareExchange with the same value as both comparand and replacement never changes
        /// state, so it serves as an atomic read. Example: IsEnabled true with state 1 gives true,
        /// and state 0 gives false.
        /// </summary>
        public static bool IsActive {
            get {
                return (IsEnabled && (System.Threading.Interlocked.CompareExchange(ref state, (int)(-1), (int)(-1)) == 1));
            }
        }
        
        public static int Counter {
            get {
                return counter;
            }
        }
        
        public static Task<int> ZeroResult {
            get {
                return zeroTask;
            }
        }
        
        public static Task<bool> TrueResult {
            get {
                return trueTask;
            }
        }
        
        public static Task<bool> FalseResult {
            get {
                return falseTask;
            }
        }
        
        public static Task Done {
            get {
                return CompletedTask;
            }
        }
        
        /// <summary>
        /// A delay of -1 waits forever, and values below -1 make Task.Delay throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Task Delay(int millisecondsDelay) {
            return System.Threading.Tasks.Task.Delay(millisecondsDelay);
        }
        
        public static Task Delay(int millisecondsDelay, CancellationToken cancellationToken) {
            return System.Threading.Tasks.Task.Delay(millisecondsDelay, cancellationToken);
        }
        
        /// <summary>
        /// An empty sequence yields a task that is already complete. Otherwise the result faults if
        /// any input faults.
        /// </summary>
        public static Task WhenAll(System.Collections.Generic.IEnumerable<Task> tasks) {
            return System.Threading.Tasks.Task.WhenAll(tasks);
        }
        
        /// <summary>
        /// The result array keeps the input order, not the order in which the tasks finished.
        /// </summary>
        public static Task<TResult[]> WhenAll<TResult>(System.Collections.Generic.IEnumerable<Task<TResult>> tasks) {
            return System.Threading.Tasks.Task.WhenAll<TResult>(tasks);
        }
        
        public static Task WhenAll(params Task[] tasks) {
            return System.Threading.Tasks.Task.WhenAll(tasks);
        }
        
        public static Task<TResult[]> WhenAll<TResult>(params Task<TResult>[] tasks) {
            return System.Threading.Tasks.Task.WhenAll<TResult>(tasks);
        }
        
        /// <summary>
        /// An empty collection makes Task.WhenAny throw ArgumentException. The result is whichever
        /// input finished first, including a faulted or canceled one, so the caller must inspect
        /// it.
        /// </summary>
        public static Task<Task> WhenAny(System.Collections.Generic.IEnumerable<Task> tasks) {
            return System.Threading.Tasks.Task.WhenAny(tasks);
        }
        
        public static Task<Task<TResult>> WhenAny<TResult>(System.Collections.Generic.IEnumerable<Task<TResult>> tasks) {
            return System.Threading.Tasks.Task.WhenAny<TResult>(tasks);
        }
        
        public static Task<Task> WhenAny(params Task[] tasks) {
            return System.Threading.Tasks.Task.WhenAny(tasks);
        }
        
        /// <summary>
        /// Puts the two tasks in an array so the general overload applies; a null task makes
        /// Task.WhenAny throw ArgumentException.
        /// </summary>
        public static Task<Task<TResult>> WhenAny<TResult>(Task<TResult> first, Task<TResult> second) {
            return System.Threading.Tasks.Task.WhenAny<TResult>(new System.Threading.Tasks.Task<TResult>[] {
                        first,
                        second});
        }
        
        public static Task<Task> WhenAny(Task first, Task second) {
            return System.Threading.Tasks.Task.WhenAny(new System.Threading.Tasks.Task[] {
                        first,
                        second});
        }
        
        public static Task<Task<TResult>> WhenAny<TResult>(params Task<TResult>[] tasks) {
            return System.Threading.Tasks.Task.WhenAny<TResult>(tasks);
        }
        
        /// <summary>
        /// Runs function on the thread pool and returns its Task&lt;TResult&gt; as the
        /// IAsyncResult. state goes to StartNew and so becomes the result's AsyncState, while
        /// Execute ignores it and only calls function. Example: BeginInvoke(() =&gt; 42, cb, s)
        /// returns a task whose AsyncState is s, and cb later receives that same task.
        /// </summary>
        public static System.IAsyncResult BeginInvoke<TResult>(Func<TResult> function, AsyncCallback callback, object state) {
            BeginInvokeClosure<TResult> closure = new BeginInvokeClosure<TResult>();
            closure.function = function;
            closure.callback = callback;
            // The null check happens before any work starts, so a null function throws at the call
            // instead of faulting a task.
            if ((closure.function == null)) {
                throw new System.ArgumentNullException("action");
            }
            closure.task = StartNew<TResult>(new System.Func<object, TResult>(closure.Execute), state);
            // The completion hook is registered only when a callback was given; without one, the
            // caller has to wait on or poll the returned result.
            if ((closure.callback != null)) {
                chceu.tkksy(closure.task, new System.Action<System.Threading.Tasks.Task>(closure.OnCompleted));
            }
            return closure.task;
        }
        
        /// <summary>
        /// Accepts only a Task&lt;TResult&gt; with the same TResult used in BeginInvoke. Any other
        /// IAsyncResult, or a task of another result type, throws ArgumentException before
        /// chceu.ygdga is reached.
        /// </summary>
        public static TResult EndInvoke<TResult>(System.IAsyncResult asyncResult) {
            if ((asyncResult == null)) {
                throw new System.ArgumentNullException("asyncResult");
            }
            Task<TResult> task = (asyncResult as Task<TResult>);
            if ((task == null)) {
                throw new System.ArgumentException(vsbil.yaxws("The IAsyncResult object supplied to End{0} was not returned from the correspondi" +
                            "ng Begin{0} method on this class.", ""));
            }
            return chceu.ygdga<TResult>(task);
        }
        
        /// <summary>
        /// Lets, for example, a Task&lt;string&gt; be used as a Task&lt;object&gt;, since
        /// Task&lt;T&gt; is not covariant. A new TaskCompletionSource mirrors the source's final
        /// state through UpcastClosure.OnCompleted.
        /// </summary>
        public static Task<TResult> Upcast<TInnerResult, TResult>(this Task<TInnerResult> source) where TInnerResult : TResult {
            UpcastClosure<TInnerResult, TResult> closure = new TaskHelper.UpcastClosure<TInnerResult, TResult>();
            closure.source = source;
            closure.completionSource = new System.Threading.Tasks.TaskCompletionSource<TResult>();
            chceu.tkksy(closure.source, new System.Action<System.Threading.Tasks.Task>(closure.OnCompleted));
            return closure.completionSource.Task;
        }
        
        /// <summary>
        /// beginFunction receives OnCallback as its AsyncCallback, and the task completes when that
        /// callback runs and endFunction returns or throws. Both arguments are checked before
        /// anything starts.
        /// </summary>
        public static Task<TR> FromAsync<TR>(Action<AsyncCallback> beginFunction, Func<System.IAsyncResult, TR> endFunction) {
            FromAsyncClosure<TR> closure = new TaskHelper.FromAsyncClosure<TR>();
            closure.endFunction = endFunction;
            if ((beginFunction == null)) {
                throw new System.ArgumentNullException("beginFunc");
            }
            if ((closure.endFunction == null)) {
                throw new System.ArgumentNullException("endFunc");
            }
            closure.completionSource = new System.Threading.Tasks.TaskCompletionSource<TR>();
            // If beginFunction throws synchronously, the exception faults the returned task
            // instead of reaching the caller.
            try {
                beginFunction(new System.AsyncCallback(closure.OnCallback));
            }
            catch (System.Exception exception) {
                closure.completionSource.SetException(exception);
            }
            return closure.completionSource.Task;
        }
        
        public static Task FromCanceled(CancellationToken cancellationToken) {
            return System.Threading.Tasks.Task.FromCanceled(cancellationToken);
        }
        
        public static Task<T> FromCanceled<T>(CancellationToken cancellationToken) {
            return System.Threading.Tasks.Task.FromCanceled<T>(cancellationToken);
        }
        
        /// <summary>
        /// Always returns false.
        /// </summary>
        [SecuritySafeCriticalAttribute()]
        public static bool IsPlatformLimited() {
            return false;
        }
        
        /// <summary>
        /// Called once from the static constructor, and it does nothing.
        /// </summary>
        [SecuritySafeCriticalAttribute()]
        public static void Initialize() {
        }
        
        [SecuritySafeCriticalAttribute()]
        public static void Reset() {
        }
        
        /// <summary>
        /// There is one SetTaskResult delegate per T0, because a generic static class gets its own
        /// set of static fields for each type argument.
        /// </summary>
        private static class TaskCallbacks<T0> {
            
            public static readonly Action<Task, object> SetTaskResult = new System.Action<System.Threading.Tasks.Task, object>(TaskHelper.TaskCallbacks<T0>.Lambdas.Instance.OnCompleted);
            
            [Serializable()]
            private sealed class Lambdas {
                
                public static readonly TaskHelper.TaskCallbacks<T0>.Lambdas Instance = new TaskHelper.TaskCallbacks<T0>.Lambdas();
                
                public Lambdas() {
                }
                
                /// <summary>
                /// Sets the completion source's result to the finished task itself, not its value.
                /// TrySetResult ignores a second call instead of throwing.
                /// </summary>
                internal void OnCompleted(Task task, object state) {
                    ((System.Threading.Tasks.TaskCompletionSource<Task<T0>>)(state)).TrySetResult(((System.Threading.Tasks.Task<T0>)(task)));
                }
            }
        }
        
        /// <summary>
        /// Holds the bodies of the cached delegates, so they all share one instance instead of
        /// allocating on each use.
        /// </summary>
        [Serializable()]
        private sealed class Lambdas {
            
            public static readonly TaskHelper.Lambdas Instance = new TaskHelper.Lambdas();
            
            public Lambdas() {
            }
            
            /// <summary>
            /// The Try forms leave an already completed source unchanged, so a cancel or timer
            /// completion that arrives after completion is ignored.
            /// </summary>
            internal void CancelSource(object state) {
                ((TaskCompletionSource<object>)(state)).TrySetCanceled();
            }
            
            internal void DisposeState(Task task, object state) {
                ((IDisposable)(state)).Dispose();
            }
            
            internal void CompleteSource(object state) {
                ((TaskCompletionSource<object>)(state)).TrySetResult(null);
            }
            
            internal bool IsFaulted(Task task) {
                return task.IsFaulted;
            }
            
            /// <summary>
            /// Unwraps the AggregateException to its first inner exception; task.Exception is
            /// non-null only for a faulted task.
            /// </summary>
            internal Exception GetInnerException(Task task) {
                return task.Exception.InnerException;
            }
            
            internal bool IsCanceled(Task task) {
                return task.IsCanceled;
            }
            
            internal void SetTaskResult(Task task, object state) {
                ((System.Threading.Tasks.TaskCompletionSource<Task>)(state)).TrySetResult(task);
            }
        }
        
        /// <summary>
        /// Carries function, callback and the started task from BeginInvoke to the pool thread and
        /// to the completion hook.
        /// </summary>
        private sealed class BeginInvokeClosure<T0> {
            
            public System.Func<T0> function;
            
            public AsyncCallback callback;
            
            public Task task;
            
            public BeginInvokeClosure() {
            }
            
            internal T0 Execute(object state) {
                return this.function();
            }
            
            /// <summary>
            /// Passes the stored task, which is the same object BeginInvoke returned, rather than
            /// the completed argument, so the callback can hand it straight to EndInvoke.
            /// </summary>
            internal void OnCompleted(Task completed) {
                this.callback(this.task);
            }
        }
        
        private sealed class UpcastClosure<T0, T1> where T0 : T1 {
            
            public System.Threading.Tasks.TaskCompletionSource<T1> completionSource;
            
            public Task<T0> source;
            
            public UpcastClosure() {
            }
            
            /// <summary>
            /// Copies the source's final status into completionSource. The value goes through
            /// object to T1, which the T0 : T1 constraint lets succeed, and a fault passes on only
            /// the first inner exception. Any status other than these three final ones throws, and
            /// the Set methods throw if completionSource is already complete.
            /// </summary>
            internal void OnCompleted(Task task) {
                switch (task.Status) {
                    case System.Threading.Tasks.TaskStatus.Canceled:
                        this.completionSource.SetCanceled();
                        break;
                    case System.Threading.Tasks.TaskStatus.RanToCompletion:
                        this.completionSource.SetResult(((T1)(((object)(this.source.Result)))));
                        break;
                    case System.Threading.Tasks.TaskStatus.Faulted:
                        this.completionSource.SetException(this.source.Exception.InnerException);
                        break;
                    default:
                        throw new System.InvalidOperationException("Unexpected task status.");
                }
            }
        }
        
        private sealed class FromAsyncClosure<T0> {
            
            public System.Func<System.IAsyncResult, T0> endFunction;
            
            public System.Threading.Tasks.TaskCompletionSource<T0> completionSource;
            
            public FromAsyncClosure() {
            }
            
            /// <summary>
            /// Whatever endFunction returns or throws becomes the task's result or fault, and the
            /// exception is not rethrown on the thread that invoked the callback.
            /// </summary>
            internal void OnCallback(System.IAsyncResult asyncResult) {
                try {
                    T0 result = this.endFunction(asyncResult);
                    this.completionSource.SetResult(result);
                }
                catch (System.Exception exception) {
                    this.completionSource.SetException(exception);
                }
            }
        }
    }
}
