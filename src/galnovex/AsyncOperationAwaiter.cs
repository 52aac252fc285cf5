using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace galnovex
{
    /// <summary>
    /// An async method awaiter.
    /// </summary>
    /// <typeparam name="T0">The awaiter result type.</typeparam>
    internal class AsyncOperationAwaiter<T0> : INotifyCompletion
    {

        /// <summary>
        /// The exception message indicating that the result is not available.
        /// </summary>
        private const string ResultNotAvailableMessage = "AsyncOperationResult is not available.";

        /// <summary>
        /// The marker continuation indicating that the operation has completed.
        /// </summary>
        private static readonly Action completedAction = () => { };

        /// <summary>
        /// The continuation action to be called when operation finishes. Can be either <see cref="completedAction"/>,
        /// <see cref="mmmph.vpljz"/> or a custom action.
        /// </summary>
        private Action continuation;

        /// <summary>
        /// The optional operation result exception.
        /// </summary>
        private Exception error;

        /// <summary>
        /// Whether the operation results are available.
        /// </summary>
        private bool completed;

        /// <summary>
        /// The operation result.
        /// </summary>
        private T0 result;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncOperationAwaiter{T0}"/> class.
        /// </summary>
        public AsyncOperationAwaiter()
        {
            // The constructor reuses Reset so a new awaiter starts in the same state as a pooled
            // one.
            Reset();
        }

        /// <summary>
        /// Whether the asynchronous operation has completed.
        /// </summary>
        public bool IsCompleted => continuation == completedAction;

        /// <summary>
        /// Returns the operation result or throws it's exception.
        /// </summary>
        /// <returns>The <typeparamref name="T0"/> on success.</returns>
        public T0 GetResult()
        {
            // Reading the result before completion is an error, not a wait.
            if (!completed)
                throw new InvalidOperationException(ResultNotAvailableMessage);

            // A stored error is thrown instead of returning the default result.
            if (error != null)
                uavzt.iwctw(error);

            return result;
        }

        /// <summary>
        /// Returns this asynchronous operation awaiter.
        /// </summary>
        /// <returns>This asynchronous operation awaiter.</returns>
        public AsyncOperationAwaiter<T0> GetAwaiter()
        {
            return this;
        }

        /// <summary>
        /// Registers the specified delegate as the continuation.
        /// </summary>
        /// <param name="continuation">The action to invoke when operation completes.</param>
        public void OnCompleted(Action continuation)
        {
            RegisterContinuation(continuation);
        }

        /// <summary>
        /// Registers the action to be called when operation completes.
        /// </summary>
        /// <param name="continuation">The action to invoke when operation completes.</param>
        [SecurityCritical]
        public void UnsafeOnCompleted(Action continuation)
        {
            RegisterContinuation(continuation);
        }

        /// <summary>
        /// Completes the asynchronous operation successfully.
        /// </summary>
        /// <param name="result">The asynchronous operation result on success.</param>
        public bool TrySetResult(T0 result)
        {
           
            // Only the first completion wins; later calls return false and leave the stored result
            // and error unchanged.
            if (completed)
                return false;

            this.result = result;
            completed = true;
            // The continuation runs on the thread that completes the operation.
            InvokeContinuation();

            return true;
        }

        /// <summary>
        /// Completes the asynchronous operation with an exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public bool TrySetException(Exception exception)
        {
            if (completed)
                return false;

            this.error = exception;
            completed = true;
            InvokeContinuation();

            return true;
        }

        /// <summary>
        /// Cancels the asynchronous operation.
        /// </summary>
        public bool TrySetCanceled()
        {
            if (completed)
                return false;

            // Cancellation is stored as an error, so GetResult throws TaskCanceledException.
            error = new TaskCanceledException();
            completed = true;
            InvokeContinuation();

            return true;
        }

        /// <summary>
        /// Makes the awaiter ready for pooling.
        /// </summary>
        public void Reset()
        {
            result = default(T0);
            error = null;
            // The continuation goes back to the empty marker, so IsCompleted is false again and a
            // new continuation can be registered.
            continuation = mmmph.vpljz;
            completed = false;
        }

        /// <summary>
        /// Registers the action to be called when operation completes.
        /// </summary>
        /// <param name="continuation">The action to invoke when operation completes.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void RegisterContinuation(Action continuation)
        {
            // If the operation has already completed, the continuation runs at once on the
            // caller's thread.
            if (this.continuation == completedAction)
            {
                continuation();
            }
            else if (Interlocked.CompareExchange(ref this.continuation, continuation, mmmph.vpljz) == completedAction)
            {
                // the operation has already finished, do not consider the OnCompleted method called and invoke the
                // callback instead

                continuation();
            }
        }

        /// <summary>
        /// Marks the operation as finished and calls the registered continuation, if any.
        /// </summary>
        private void InvokeContinuation()
        {
            // Once completed, later calls skip the exchange and never run a continuation twice.
            if (continuation == completedAction)
                return;

            // The exchange always moves the field to the completed marker; a previously stored
            // continuation is run.
            var previous = Interlocked.Exchange(ref continuation, completedAction);
            // If a continuation was already registered, that continuation is called.
            if (previous != mmmph.vpljz)
                previous();
        }
    }
}
