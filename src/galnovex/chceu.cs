using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>
	///   Provides a set of static methods for working with Tasks.
	/// </summary>
	[DebuggerStepThrough]
	internal static class chceu
	{

		/// <summary>
		///   Gets the result of the provided task.
		/// </summary>
		/// <typeparam name="TResult">Specifies the type of data returned by the task.</typeparam>
		/// <param name="task">The task for which to retrieve the result.</param>
		/// <returns>The result of the completed task.</returns>
		/// <remarks>
		///   This method waits for the task, rethrowing its exception without the AggregateException
		///   wrapper, and then returns the task's Result.
		/// </remarks>
		public static TResult ygdga<TResult>(this Task<TResult> task)
		{
			// Waits first so a failure surfaces as the task's own exception instead of the
			// AggregateException that Result would throw.
			task.eezzh();
			return task.Result;
		}

		/// <summary>
		///   Gets the result of the provided task.
		/// </summary>
		/// <typeparam name="TResult">Specifies the type of data returned by the task.</typeparam>
		/// <param name="task">The task for which to retrieve the result.</param>
		/// <param name="millisecondsTimeout">The maximum amount of time in milliseconds to wait for the task to complete.</param>
		/// <param name="result">The variable used to receive the result.</param>
		/// <returns>True if the task completed; otherwise false.</returns>
		public static bool auyih<TResult>(this Task<TResult> task, int millisecondsTimeout, out TResult result)
		{
			// A timeout of -1 waits without limit and 0 only checks the current state; other
			// negative values make Wait throw ArgumentOutOfRangeException.
			if (!task.qwvst(millisecondsTimeout))
			{
				// On timeout the out value is default(TResult), so a false return must be checked
				// before the result is used.
				result = default;
				return false;
			}
			// Reached only after qwvst has confirmed RanToCompletion, so reading Result here does
			// not block.
			result = task.Result;
			return true;
		}

		/// <summary>
		///   Synchronously waits for the completion of the task.
		/// </summary>
		/// <param name="task">The task to wait for.</param>
		/// <remarks>
		///   This method is a simple helper method that synchronously waits for the task to
		///   complete while properly handling any exceptions emitted.
		/// </remarks>
		public static void eezzh(this Task task)
		{
			try
			{
				task.Wait();
			}
			catch (AggregateException ae)
			{
				// Only the first inner exception is passed on; any further inner exceptions of the
				// AggregateException are dropped.
				uavzt.iwctw(ae.InnerException ?? ae);
			}
			// If the catch block returns instead of throwing, this check still throws for a task
			// that did not run to completion.
			task.zjbvq();
		}

		/// <summary>
		///   Waits for the millisecondsTimeout
		/// </summary>
		/// <param name="task">The task to wait for.</param>
		/// <param name="millisecondsTimeout">The maximum amount of time in milliseconds to wait for the task to complete.</param>
		/// <returns>True if the task completed; otherwise false.</returns>
		public static bool qwvst(this Task task, int millisecondsTimeout)
		{
			try
			{
				bool waitResult = task.Wait(millisecondsTimeout);
				// A timed-out wait returns before the status check, because a running task is not
				// yet RanToCompletion and would throw.
				if (!waitResult)
					return false;
			}
			catch (AggregateException ae)
			{
				uavzt.iwctw(ae.InnerException ?? ae);
			}
			// Same status guard as eezzh, so true is returned only for a task that ran to
			// completion.
			task.zjbvq();
			return true;
		}

		/// <summary>
		///   Creates a continuation that runs when this task completes.
		/// </summary>
		/// <param name="task">The task to await.</param>
		/// <param name="continuation">The action to perform when the task completes.</param>
		/// <returns>An awaitable instance.</returns>
		public static Task tkksy(this Task task, Action<Task> continuation)
		{
			if (task == null)
				throw new ArgumentNullException("task");
			if (continuation == null)
				throw new ArgumentNullException("continuation");

			// Goes through epwvh so DenyChildAttach and the thread pool scheduler are always
			// applied.
			return epwvh(task, continuation, CancellationToken.None, TaskContinuationOptions.None);
		}

		/// <summary>
		///   Creates a continuation with state that runs when this task completes.
		/// </summary>
		/// <param name="task">The task to await.</param>
		/// <param name="continuation">The action to perform when the task completes.</param>
		/// <param name="state">The state to pass to the <paramref name="continuation"/>.</param>
		/// <returns>An awaitable instance.</returns>
		public static Task rvtey(this Task task, Action<Task, object> continuation, object state)
		{
			if (task == null)
				throw new ArgumentNullException("task");
			if (continuation == null)
				throw new ArgumentNullException("continuation");

			// Built inline instead of through a helper, but with the same DenyChildAttach and
			// TaskScheduler.Default settings as the other continuations.
			return task.ContinueWith(
				continuation, state, CancellationToken.None,
				TaskContinuationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		/// <summary>
		///   Creates a continuation that runs when this task completes and produces a result.
		/// </summary>
		/// <typeparam name="TContinuationResult">Specifies the type of result produced by the continuation.</typeparam>
		/// <param name="task">The task to await.</param>
		/// <param name="continuation">The action to perform when the task completes.</param>
		/// <returns>An awaitable instance.</returns>
		public static Task<TContinuationResult> fvgxq<TContinuationResult>(this Task task, Func<Task, TContinuationResult> continuation)
		{
			if (task == null)
				throw new ArgumentNullException("task");
			if (continuation == null)
				throw new ArgumentNullException("continuation");

			// DenyChildAttach means tasks started with AttachedToParent inside the continuation
			// cannot hold back its completion.
			return jqgtx(task, continuation, CancellationToken.None, TaskContinuationOptions.None);
		}

		/// <summary>
		///   Creates a continuation that runs when this task completes and produces a result.
		/// </summary>
		/// <typeparam name="TOriginalResult">Specifies the type of result produced by the original task.</typeparam>
		/// <typeparam name="TContinuationResult">Specifies the type of result produced by the continuation.</typeparam>
		/// <param name="task">The task to await.</param>
		/// <param name="continuation">The function to invoke when the task completes.</param>
		/// <returns>An awaitable instance (a task) for the result of the continuation.</returns>
		public static Task<TContinuationResult> bulpk<TOriginalResult, TContinuationResult>(this Task<TOriginalResult> task, Func<Task<TOriginalResult>, TContinuationResult> continuation)
		{
			if (task == null)
				throw new ArgumentNullException("task");
			if (continuation == null)
				throw new ArgumentNullException("continuation");

			return rhvba(task, continuation, CancellationToken.None, TaskContinuationOptions.None);
		}

		/// <summary>
		///   Converts a value into a completed <see cref="Task{TValue}"/>.
		/// </summary>
		/// <typeparam name="TValue">Specifies the type of value to be wrapped in a task.</typeparam>
		/// <param name="data">The value to be wrapped in a completed task.</param>
		/// <returns>A completed task for the given data.</returns>
		public static Task<TValue> vxofn<TValue>(this TValue data)
		{
			// Lets a plain value take part in task chains, as the projection in pguxe needs.
			return gxrzd.soidp(data);
		}

		/// <summary>
		///   Returns the task itself.
		/// </summary>
		/// <param name="task">The task to be awaited.</param>
		/// <returns>The same task.</returns>
		public static Task krmok(this Task task)
		{
			// Returns the same instance with no wrapping or copying.
			return task;
		}

		/// <summary>
		///   Synchronously waits for the completion of the task.
		/// </summary>
		/// <param name="task">The task to wait for.</param>
		/// <remarks>
		///   This method is a simple helper method that synchronously waits for the task to
		///   complete while properly handling any exceptions emitted.  If the task fails with
		///   multiple exceptions, only the first exception is propagated.  Consider using
		///   the Wait method if you need to handle all exceptions.
		/// </remarks>
		public static void ionzo(this Task task)
		{
			try
			{
				task.Wait();
			}
			catch (AggregateException ae)
			{
				// Unlike eezzh, there is no status check afterwards, so a canceled task is handled
				// only through its exception here.
				uavzt.iwctw(ae.InnerExceptions.First());
			}
		}

		/// <summary>
		///   Synchronously waits for the completion of the task.
		/// </summary>
		/// <param name="task">The task to wait for.</param>
		/// <param name="timeout">The maximum amount of time to wait for the task to complete.</param>
		/// <returns>True if the task completed; otherwise, false.</returns>
		/// <remarks>
		///   This method is a simple helper method that synchronously waits for the task to
		///   complete while properly handling any exceptions emitted.  If the task fails with
		///   multiple exceptions, only the first exception is propagated.  Consider using
		///   the Wait method if you need to handle all exceptions.
		/// </remarks>
		public static bool jskhf(this Task task, TimeSpan timeout)
		{
			try
			{
				// A false return means the timeout elapsed while the task was still running.
				return task.Wait(timeout);
			}
			catch (AggregateException ae)
			{
				// With several inner exceptions only the first is passed on.
				uavzt.iwctw(ae.InnerExceptions.First());
				// Reached only if the handler above returns; a faulted task then reads as not
				// completed.
				return false;
			}
		}
        #region Select(Task{TA},Func{TA,TR}) LINQ Projection

        /// <summary>
        /// Provides a simple LINQ implementation that maps from a Task to another Task, converting the result using the supplied selection function.
        /// </summary>
        /// <typeparam name="TA">Specifies the type of input to the Task.</typeparam>
        /// <typeparam name="TR">Specifies the type of result from the Task.</typeparam>
        /// <param name="sourceTask">The source task to convert into another task.</param>
        /// <param name="selectFunc">The function used to map the source's output data into resultant data.</param>
        /// <returns>The new output task.</returns>
        [DebuggerStepThrough]
        public static Task<TR> fizbs<TA, TR>(this Task<TA> sourceTask, Func<TA, TR> selectFunc)
        {
            // The arguments are checked in this non-async method so null throws at the call,
            // instead of ending up inside the returned task.
            if (sourceTask == null) throw new ArgumentNullException("sourceTask");
            if (selectFunc == null) throw new ArgumentNullException("selectFunc");
            return fifyr(sourceTask, selectFunc);
        }

        [DebuggerStepThrough]
        public static async Task<TR> fifyr<TA, TR>(this Task<TA> sourceTask, Func<TA, TR> selectFunc)
        {
            // ConfigureAwait(false) keeps the selector off the captured context, such as the
            // Windows Forms UI thread, so a caller blocking on the result there does not deadlock.
            return selectFunc(await sourceTask.ConfigureAwait(false));
        }

        #endregion

        #region SelectMany(Task{TA},Func{TA,Task{TR}}) LINQ Projection

        /// <summary>
        /// Provides a simple LINQ implementation without projection that maps from a Task to another Task.
        /// </summary>
        /// <typeparam name="TA">Specifies the type of input to the Task.</typeparam>
        /// <typeparam name="TR">Specifies the type of result from the Task.</typeparam>
        /// <param name="sourceTask">The source task to convert into another task.</param>
        /// <param name="selectManyFunc">The function that performs the translation to the next task.</param>
        /// <returns>The new output task.</returns>
        [DebuggerStepThrough]
        public static Task<TR> nbtet<TA, TR>(this Task<TA> sourceTask, Func<TA, Task<TR>> selectManyFunc)
        {
            if (sourceTask == null) throw new ArgumentNullException("sourceTask");
            if (selectManyFunc == null) throw new ArgumentNullException("selectManyFunc");

            // Split from rdiqc for the same reason as fizbs, so argument errors throw at once.
            return rdiqc(sourceTask, selectManyFunc);
        }

        #endregion

        #region SelectMany(Task{TA},Func{TA,Task{TR}}) LINQ Projection

        [DebuggerStepThrough]
        public static async Task<TR> rdiqc<TA, TR>(this Task<TA> sourceTask, Func<TA, Task<TR>> selectManyFunc)
        {
            // The inner task is awaited as well, so the result is TR and not a nested Task; a
            // fault in either task faults the returned task.
            return await selectManyFunc(await sourceTask.ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// Provides a SelectMany LINQ implementation that supports projection that maps from a Task to another Task.
        /// </summary>
        /// <typeparam name="TA1">Specifies the type of input to the Task.</typeparam>
        /// <typeparam name="TA2">Specifies the type of result from the first Task.</typeparam>
        /// <typeparam name="TR">Specifies the type of result from the second Task.</typeparam>
        /// <param name="sourceTask">The source task to convert into another task.</param>
        /// <param name="selectManyFunc">The function that performs the translation to the next task.</param>
        /// <param name="projectionFunc">The function that performs the projection a new task.</param>
        /// <returns>The new output task.</returns>
        [DebuggerStepThrough]
        public static Task<TR> pguxe<TA1, TA2, TR>(this Task<TA1> sourceTask, Func<TA1, Task<TA2>> selectManyFunc, Func<TA1, TA2, TR> projectionFunc)
        {
            if (sourceTask == null) throw new ArgumentNullException("sourceTask");
            if (selectManyFunc == null) throw new ArgumentNullException("selectManyFunc");
            if (projectionFunc == null) throw new ArgumentNullException("projectionFunc");

            // Example: a source yielding 2, a selector yielding 3, and the projection (a, b) => a
            // + b give a task whose result is 5; t0 is captured so the projection sees both
            // values.
            return sourceTask.nbtet(t0 => selectManyFunc(t0).nbtet(t1 => projectionFunc(t0, t1).vxofn()));
        }

        /// <summary>
        /// Provides a simple LINQ SelectMany implementation that maps from a Task to another Task.
        /// </summary>
        /// <typeparam name="TA">Specifies the type of input to the Task.</typeparam>
        /// <typeparam name="TR">Specifies the type of result from the Task.</typeparam>
        /// <param name="sourceTask">The source task to convert into another task.</param>
        /// <param name="selectManyFunc">The function that performs the translation to the next task.</param>
        /// <returns>The new output task.</returns>
        /// <remarks>This is a synonym for <see cref="nbtet{TA,TR}(Task{TA},Func{TA,Task{TR}})"/>.</remarks>
        [DebuggerStepThrough]
        public static Task<TR> trofd<TA, TR>(this Task<TA> sourceTask, Func<TA, Task<TR>> selectManyFunc)
        {
            // Only forwards, so nulls are rejected by nbtet.
            return sourceTask.nbtet(selectManyFunc);
        }
        #endregion
        public static void yhyco(this Task task)
		{
			if (task == null)
				throw new ArgumentNullException("task");
			// A task that has already finished is inspected inline and gets no continuation.
			if (task.IsCompleted)
			{
				bool completedFaulted = task.IsFaulted;
				return;
			}
			// The continuation runs on the thread pool whatever the task's outcome, since no
			// continuation options are passed.
			task.tkksy(t => { bool observed = t.IsFaulted; });
		}
		private static Task epwvh(Task task, Action<Task> continuation, CancellationToken cancellationToken, TaskContinuationOptions continuationOptions)
		{
			// OR-ing the flag keeps any options the caller passed and adds DenyChildAttach.
			continuationOptions |= TaskContinuationOptions.DenyChildAttach;
			// TaskScheduler.Default runs the continuation on the thread pool rather than on
			// whatever scheduler is current, for example the UI one.
			return task.ContinueWith(continuation, cancellationToken, continuationOptions, TaskScheduler.Default);
		}

		private static Task<TContinuation> jqgtx<TContinuation>(Task task, Func<Task, TContinuation> continuation, CancellationToken cancellationToken, TaskContinuationOptions continuationOptions)
		{
			continuationOptions |= TaskContinuationOptions.DenyChildAttach;
			return task.ContinueWith<TContinuation>(continuation, cancellationToken, continuationOptions, TaskScheduler.Default);
		}

		private static Task<TContinuation> rhvba<TOriginal, TContinuation>(Task<TOriginal> task, Func<Task<TOriginal>, TContinuation> continuation, CancellationToken cancellationToken, TaskContinuationOptions continuationOptions)
		{
			continuationOptions |= TaskContinuationOptions.DenyChildAttach;
			return task.ContinueWith(continuation, cancellationToken, continuationOptions, TaskScheduler.Default);
		}

		/// <summary>
		/// Throws InvalidOperationException naming the actual status for anything other than
		/// RanToCompletion, including Faulted and Canceled.
		/// </summary>
		private static void zjbvq(this Task task)
		{
            // This is expected to be called only if the task completed successfully.
            if (task.Status != TaskStatus.RanToCompletion)
            {
                throw new InvalidOperationException("Unexpected task state: " + task.Status);
            }
		}
	}
}
