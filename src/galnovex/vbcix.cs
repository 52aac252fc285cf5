using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>A set of helper methods for Task-related operations on TaskFactory.</summary>
	[DebuggerStepThrough]
	internal static class vbcix
	{
		/// <summary>Creates a Task that executes a provided function.</summary>
		/// <typeparam name="T">Specifies the result type of the task.</typeparam>
		/// <param name="taskFactory">The TaskFactory to use to create the task.</param>
		/// <param name="func">The function to execute asynchronously.</param>
		public static Task<T> zqppv<T>(this TaskFactory taskFactory, Func<T> func)
		{
			// Passes no cancellation and default creation options.
			return taskFactory.zuxop(func, CancellationToken.None, TaskCreationOptions.None);
		}

		/// <summary>Creates a Task that executes a provided function.</summary>
		/// <typeparam name="T">Specifies the result type of the task.</typeparam>
		/// <param name="taskFactory">The TaskFactory to use to create the task.</param>
		/// <param name="func">The function to execute asynchronously.</param>
		/// <param name="cancellationToken">The cancellation token used to cancel the task.</param>
		/// <param name="creationOptions">Options to control the creation and behavior of the task.</param>
		public static Task<T> zuxop<T>(this TaskFactory taskFactory, Func<T> func, CancellationToken cancellationToken, TaskCreationOptions creationOptions)
		{ 
			if (taskFactory == null) throw new ArgumentNullException("taskFactory");
			if (func == null) throw new ArgumentNullException("func");
			// The task is started through Task.Factory on TaskScheduler.Default, not through the
			// taskFactory argument, so that factory's own scheduler and defaults play no part.
			return Task.Factory.StartNew(func, cancellationToken, creationOptions, TaskScheduler.Default);
		}

		/// <summary>Creates a Task that executes a provided action.</summary>
		/// <param name="taskFactory">The TaskFactory to use to create the task.</param>
		/// <param name="action">The action to execute asynchronously.</param>
		public static Task clvxg(this TaskFactory taskFactory, Action action)
		{
			// Passes no cancellation and default creation options.
			return taskFactory.bambu(action, CancellationToken.None, TaskCreationOptions.None);
		}

		/// <summary>Creates a Task that executes a provided action.</summary>
		/// <param name="taskFactory">The TaskFactory to use to create the task.</param>
		/// <param name="action">The action to execute asynchronously.</param>
		/// <param name="cancellationToken">The cancellation token used to cancel the task.</param>
		/// <param name="creationOptions">Options to control the creation and behavior of the task.</param>
		public static Task bambu(this TaskFactory taskFactory, Action action, CancellationToken cancellationToken, TaskCreationOptions creationOptions)
		{
			if (action == null) throw new ArgumentNullException("action");
			// Like zuxop, this starts the work on the thread pool through Task.Factory.
			return Task.Factory.StartNew(action, cancellationToken, creationOptions, TaskScheduler.Default);
		}
		/// <summary>
		/// Creates a continuation that executes when all of the tasks in the provided array have completed.
		/// </summary>
		/// <param name="taskFactory">The TaskFactory to use to create the task.</param>
		/// <param name="tasks">The array of tasks from which to continue.</param>
		/// <param name="continuationAction">The action that is executed after the tasks have completed.</param>
		public static Task fygqx(this TaskFactory taskFactory, Task[] tasks, Action<Task[]> continuationAction)
		{
			// The continuation receives the same array instance, with every task in a final state,
			// faulted and canceled ones included.
			return taskFactory.fmrgm(tasks, continuationAction, CancellationToken.None, TaskContinuationOptions.None);
		}

		/// <summary>
		/// Creates a continuation that executes when all of the tasks in the provided array have completed.
		/// </summary>
		/// <param name="taskFactory">The TaskFactory to use to create the task.</param>
		/// <param name="tasks">The array of tasks from which to continue.</param>
		/// <param name="continuationAction">The action that is executed after the tasks have completed.</param>
		/// <param name="cancellationToken">The cancellation token used to cancel the task.</param>
		/// <param name="continuationOptions">Options to control the creation and behavior of the task.</param>
		private static Task fmrgm(this TaskFactory taskFactory, Task[] tasks, Action<Task[]> continuationAction, CancellationToken cancellationToken, TaskContinuationOptions continuationOptions)
		{
			if (tasks == null) throw new ArgumentNullException("tasks");
			if (continuationAction == null) throw new ArgumentNullException("action");
			// ContinueWhenAll throws ArgumentException for an empty array or one that contains a
			// null task, so callers must pass at least one real task.
			return taskFactory.ContinueWhenAll(tasks, continuationAction, cancellationToken, continuationOptions, TaskScheduler.Default);
		}
	}
}
