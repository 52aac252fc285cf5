using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>
	/// Contains extension methods for all types of functions and other delegates.
	/// </summary>
	[DebuggerStepThrough]
	internal static class mmmph
	{
		#region Repeat Invocation

		/// <summary>
		/// Creates a new function that will invoke this delegate and then returns its result.
		/// The result of the first ever invocation of the original delegate will be cached and
		/// reused in all subsequent invocations of the new function.
		/// </summary>
		/// <typeparam name="T">Return type of the function.</typeparam>
		/// <param name="originalFunction">Original function that will be invoked to produce cacheable result.</param>
		/// <returns>
		/// A new function that will provide the cached value.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when original function is null.</exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1508:AvoidDeadConditionalCode")]
		public static Func<T> Repeat<T>(this Func<T> originalFunction)
		{
			if (originalFunction == null)
			{
				throw new ArgumentNullException(nameof(originalFunction));
			}

			bool initialized = false;
			T cachedResult = default;

			// The flag and cached value are captured locals shared by every call of the returned
			// delegate. They are not synchronized, so concurrent first calls may each invoke the
			// original function. If the function throws, nothing is cached and the next call tries
			// again.
			return delegate
			{
				if (initialized)
				{
					return cachedResult;
				}

				// A default or null result is still cached, because the flag, not the value, marks
				// completion.
				cachedResult = originalFunction();
				initialized = true;
				return cachedResult;
			};
		}

		/// <summary>
		/// Creates a new function that will invoke this function if it has never been invoked
		/// before with the given argument or return a cached result of a previous invocation with that argument.
		/// All future results for the same argument will reuse the first result that was captured.
		/// </summary>
		/// <typeparam name="TR">Return type of the function.</typeparam>
		/// <typeparam name="TA1">Argument type of the function.</typeparam>
		/// <param name="originalFunction">Original function that will be invoked to produce cacheable result.</param>
		/// <returns>
		/// A new function that will provide the cached value.
		/// </returns>
		public static Func<TA1, TR> nmxfl<TR, TA1>(this Func<TA1, TR> originalFunction)
		{
			ConcurrentDictionary<TA1, TR> cache = new ConcurrentDictionary<TA1, TR>();

			// TryGetValue first avoids calling the function on a cache hit. GetOrAdd takes a value
			// here, not a factory, so on a miss the function is always evaluated before insertion;
			// two threads missing at once may both invoke it, but only the first stored value is
			// kept and returned to both. A null key makes the dictionary throw
			// ArgumentNullException.
			return argument =>
				cache.TryGetValue(argument, out TR result) ? result : cache.GetOrAdd(argument, originalFunction(argument));
		}

		#endregion

		#region Continuation

		/// <summary>
		/// Creates a new function that will invoke the original function and then all the subsequent
		/// functions in sequence until one of the results is not the default value.
		/// </summary>
		/// <typeparam name="TR">The type of the function call result.</typeparam>
		/// <param name="firstFunc">Original function to call.</param>
		/// <param name="otherFuncs">Potentially empty collection of functions to call in the given order.</param>
		/// <returns>
		/// A new function that will invoke the original function and then will iterate all the subsequent
		/// functions in sequence until one of the results is not the default value.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when original or subsequent action collection is null.</exception>
		public static Func<TR> ExecuteWhileDefault<TR>(this Func<TR> firstFunc, IEnumerable<Func<TR>> otherFuncs)
			where TR : class
		{
			if (firstFunc == null)
			{
				throw new ArgumentNullException(nameof(firstFunc));
			}

			if (otherFuncs == null)
			{
				throw new ArgumentNullException(nameof(otherFuncs));
			}

			return delegate
			{
				TR result = firstFunc();
				// The rest of the sequence is re-enumerated on every call where the first function
				// yields null, so a lazy sequence is evaluated again each time. It is not touched
				// when the first result is non-null.
				return result ?? GetFirstNonDefaultResult(otherFuncs.ToArray());
			};
		}

		/// <summary>
		/// Creates a new function that will invoke the original function and then all the subsequent
		/// functions in sequence until one of the results is not the default value.
		/// </summary>
		/// <typeparam name="TR">The type of the function call result.</typeparam>
		/// <param name="firstFunc">Original function to call.</param>
		/// <param name="otherFuncs">Potentially empty collection of functions to call in the given order.</param>
		/// <returns>
		/// A new function that will invoke the original function and then will iterate all the subsequent
		/// functions in sequence until one of the results is not the default value.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when original or subsequent action collection is null.</exception>
		public static Func<TR> ExecuteWhileDefault<TR>(this Func<TR> firstFunc, params Func<TR>[] otherFuncs)
			where TR : class
		{
			if (firstFunc == null)
			{
				throw new ArgumentNullException(nameof(firstFunc));
			}

			if (otherFuncs == null)
			{
				throw new ArgumentNullException(nameof(otherFuncs));
			}

			// The array length is read once here, but the array itself is captured by reference,
			// so later element changes are seen by the returned delegate.
			bool haveOtherFuncs = otherFuncs.Length > 0;

			return delegate
			{
				TR result = firstFunc();

				if (result == null)
				{
					// Each null result recurses into the IEnumerable overload with the tail. For
					// example, with three fallbacks, a null from the first function tries fallback
					// 0 and then scans fallbacks 1 and 2 in order. Null is returned when all of
					// them yield null.
					return haveOtherFuncs
						? ExecuteWhileDefault<TR>(otherFuncs[0], otherFuncs.Skip(1))()
						: null;
				}

				return result;
			};
		}

		/// <summary>
		/// Creates a new function that will invoke the original function and then all the subsequent
		/// functions in sequence until one of the results is not the default value.
		/// </summary>
		/// <typeparam name="TA1">Function argument type.</typeparam>
		/// <typeparam name="TR">The type of the function call result.</typeparam>
		/// <param name="firstFunc">Original function to call.</param>
		/// <param name="otherFuncs">Potentially empty collection of functions to call in the given order.</param>
		/// <returns>
		/// A new function that will invoke the original function and then will iterate all the subsequent
		/// functions in sequence until one of the results is not the default value.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when original or subsequent action collection is null.</exception>
		public static Func<TA1, TR> ExecuteWhileDefault<TA1, TR>(this Func<TA1, TR> firstFunc, params Func<TA1, TR>[] otherFuncs)
			where TR : class
		{
			if (firstFunc == null)
			{
				throw new ArgumentNullException(nameof(firstFunc));
			}

			if (otherFuncs == null)
			{
				throw new ArgumentNullException(nameof(otherFuncs));
			}

			return delegate (TA1 argument)
			{
				// The argument is bound to each function up front so the parameterless chaining
				// overload can be reused. Select is lazy, so functions after the first are bound
				// only when the first function returns null.
				return firstFunc.Repeat(argument)
					.ExecuteWhileDefault(otherFuncs.Select(item => item.Repeat(argument)))();
			};
		}

		/// <summary>
		/// Returns a function of no parameters that will invoke a function of one parameter,
		/// providing the specified argument value.
		/// </summary>
		/// <typeparam name="TA1">Type of the original function's argument.</typeparam>
		/// <typeparam name="TR">Return type of the original function.</typeparam>
		/// <param name="originalFunc">Original function to execute with given value.</param>
		/// <param name="value">Argument value to provide to the original function.</param>
		/// <returns>
		/// A new function of no parameters.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when original function is null.</exception>
		public static Func<TR> Repeat<TA1, TR>(this Func<TA1, TR> originalFunc, TA1 value)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException("originalFunc");
			}

			return () => originalFunc(value);
		}

		#endregion

		#region Conversion and Bridging

		/// <summary>
		/// Converts an action to a function that will perform the action and then return a unit value <see cref="njvcl"/>.
		/// </summary>
		/// <param name="action">An action to convert to a function.</param>
		/// <returns>A function that performs the action and returns <see cref="njvcl"/>.</returns>
		public static Func<njvcl> AsFunction(this Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return delegate
			{
				action();
				return njvcl.hxcng;
			};
		}

		/// <summary>
		/// Converts an action to a function that will perform the action and then return a unit value <see cref="njvcl"/>.
		/// </summary>
		/// <param name="action">An action to convert to a function.</param>
		/// <returns>A function that performs the action and returns <see cref="njvcl"/>.</returns>
		public static Func<TA, njvcl> AsFunction<TA>(this Action<TA> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return arg =>
			{
				action(arg);
				return njvcl.hxcng;
			};
		}

		/// <summary>
		/// Produces a function than invokes the first (argument) function and then transforms the
		/// result of this first function invocation with the given transformation function.
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown when any of the arguments is null.</exception>
		public static Func<TA, TC> TransformResult<TA, TB, TC>(this Func<TA, TB> firstFunc, Func<TB, TC> secondFunc)
		{
			if (firstFunc == null)
			{
				throw new ArgumentNullException(nameof(firstFunc));
			}

			if (secondFunc == null)
			{
				throw new ArgumentNullException(nameof(secondFunc));
			}

			return arg =>
			{
				TB firstResult = firstFunc(arg);
				return secondFunc(firstResult);
			};
		}

		#endregion

		#region Forced Invocation

		/// <summary>
		/// Invokes the function with the argument immediately. A null function throws
		/// ArgumentNullException.
		/// </summary>
		public static TR Force<TA1, TR>(this Func<TA1, TR> func, TA1 argument)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			return func(argument);
		}

		#endregion

		#region Partial Invocation

		/// <summary>
		/// Partially invokes a continuation function by providing the first argument value
		/// and returning another function that will accept the rest of the continuation function
		/// arguments.
		/// </summary>
		/// <typeparam name="TA1">First function argument type.</typeparam>
		/// <typeparam name="TA2">Second function argument type.</typeparam>
		/// <typeparam name="TR">Return result function argument type.</typeparam>
		/// <param name="func">Continuation function to partially invoke.</param>
		/// <param name="arg1">First argument value to provide to this continuation function.</param>
		/// <returns>
		/// A new function of one argument that will invoke the original one with both arguments set.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when the given function is null.</exception>
		public static Func<TA2, TR> PartialInvoke<TA1, TA2, TR>(this Func<TA1, TA2, TR> func, TA1 arg1)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			// The first argument is captured when the delegate is created, so later changes to a
			// captured reference object's state are seen, but reassigning the caller's variable is
			// not.
			return arg2 => func(arg1, arg2);
		}

		/// <summary>
		/// Partially invokes a continuation function by providing the first argument value
		/// and returning another function that will accept the rest of the continuation function
		/// arguments.
		/// </summary>
		/// <typeparam name="TA1">First function argument type.</typeparam>
		/// <typeparam name="TA2">Second function argument type.</typeparam>
		/// <typeparam name="TA3">Third function argument type.</typeparam>
		/// <typeparam name="TR">Return result function argument type.</typeparam>
		/// <param name="func">Continuation function to partially invoke.</param>
		/// <param name="arg1">First argument value to provide to this continuation function.</param>
		/// <returns>
		/// A new function of two arguments that will invoke the original one with all arguments set.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when the given function is null.</exception>
		public static Func<TA2, TA3, TR> PartialInvoke<TA1, TA2, TA3, TR>(this Func<TA1, TA2, TA3, TR> func, TA1 arg1)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			return (arg2, arg3) => func(arg1, arg2, arg3);
		}

		/// <summary>
		/// Partially invokes a continuation function by providing the first argument value
		/// and returning another function that will accept the rest of the continuation function
		/// arguments.
		/// </summary>
		/// <typeparam name="TA1">First function argument type.</typeparam>
		/// <typeparam name="TA2">Second function argument type.</typeparam>
		/// <typeparam name="TA3">Third function argument type.</typeparam>
		/// <typeparam name="TA4">Fourth function argument type.</typeparam>
		/// <typeparam name="TR">Return result function argument type.</typeparam>
		/// <param name="func">Continuation function to partially invoke.</param>
		/// <param name="arg1">First argument value to provide to this continuation function.</param>
		/// <returns>
		/// A new function of three arguments that will invoke the original one with all arguments set.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when the given function is null.</exception>
		public static Func<TA2, TA3, TA4, TR> PartialInvoke<TA1, TA2, TA3, TA4, TR>(this Func<TA1, TA2, TA3, TA4, TR> func, TA1 arg1)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			return (arg2, arg3, arg4) => func(arg1, arg2, arg3, arg4);
		}

		/// <summary>
		/// Partially invokes a continuation function by providing the first argument value
		/// and returning another function that will accept the rest of the continuation function
		/// arguments.
		/// </summary>
		/// <typeparam name="TA1">First function argument type.</typeparam>
		/// <typeparam name="TA2">Second function argument type.</typeparam>
		/// <typeparam name="TA3">Third function argument type.</typeparam>
		/// <typeparam name="TA4">Fourth function argument type.</typeparam>
		/// <typeparam name="TA5">Fifth function argument type.</typeparam>
		/// <typeparam name="TR">Return result function argument type.</typeparam>
		/// <param name="func">Continuation function to partially invoke.</param>
		/// <param name="arg1">First argument value to provide to this continuation function.</param>
		/// <returns>
		/// A new function of four arguments that will invoke the original one with all arguments set.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when the given function is null.</exception>
		public static Func<TA2, TA3, TA4, TA5, TR> PartialInvoke<TA1, TA2, TA3, TA4, TA5, TR>(this Func<TA1, TA2, TA3, TA4, TA5, TR> func, TA1 arg1)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			return (arg2, arg3, arg4, arg5) => func(arg1, arg2, arg3, arg4, arg5);
		}

		#endregion

		#region Conjunctive Merge (And)

		/// <summary>
		/// Creates a function that returns true if both this function and the other
		/// function return true. If this function returns false, the other function
		/// won't be invoked at all. The merge uses lazy evaluation semantics.
		/// </summary>
		/// <param name="originalCondition">This function to invoke first.</param>
		/// <param name="nextCondition">The other function to invoke iff this condition yields true.</param>
		/// <returns>Returns true iff both this function and the other function return true.</returns>
		/// <exception cref="ArgumentNullException">Thrown when any of the conditions is null.</exception>
		public static Func<bool> And(this Func<bool> originalCondition, Func<bool> nextCondition)
		{
			if (originalCondition == null)
			{
				throw new ArgumentNullException(nameof(originalCondition));
			}

			if (nextCondition == null)
			{
				throw new ArgumentNullException(nameof(nextCondition));
			}

			// Short-circuit: the next condition runs only when the first returns true.
			return delegate { return originalCondition() && nextCondition(); };
		}

		/// <summary>
		/// Creates a function that returns true if both this function and the other
		/// function return true. If this function returns false, the other function
		/// won't be invoked at all. The merge uses lazy evaluation semantics.
		/// </summary>
		/// <typeparam name="TA1">Function argument type.</typeparam>
		/// <param name="originalCondition">This function to invoke first.</param>
		/// <param name="nextCondition">The other function to invoke iff this condition yields true.</param>
		/// <returns>Returns a function that returns true iff both this function and the other function return true.</returns>
		/// <exception cref="ArgumentNullException">Thrown when any of the conditions is null.</exception>
		public static Func<TA1, bool> And<TA1>(this Func<TA1, bool> originalCondition, Func<TA1, bool> nextCondition)
		{
			if (originalCondition == null)
			{
				throw new ArgumentNullException(nameof(originalCondition));
			}

			if (nextCondition == null)
			{
				throw new ArgumentNullException(nameof(nextCondition));
			}

			return arg => originalCondition(arg) && nextCondition(arg);
		}

		#endregion

		#region Disjunctive Merge (Or)

		/// <summary>
		/// Creates a function that returns true if either this function or the other
		/// function return true. If this function returns true, the other function
		/// won't be invoked at all. The merge uses lazy evaluation semantics.
		/// </summary>
		/// <param name="originalCondition">This function to invoke first.</param>
		/// <param name="nextCondition">The other function to invoke iff this condition yields false.</param>
		/// <returns>Returns true iff either this function or the other function return true.</returns>
		/// <exception cref="ArgumentNullException">Thrown when any of the conditions is null.</exception>
		public static Func<bool> Or(this Func<bool> originalCondition, Func<bool> nextCondition)
		{
			if (originalCondition == null)
			{
				throw new ArgumentNullException(nameof(originalCondition));
			}

			if (nextCondition == null)
			{
				throw new ArgumentNullException(nameof(nextCondition));
			}

			// Short-circuit: the next condition runs only when the first returns false.
			return delegate { return originalCondition() || nextCondition(); };
		}

		#endregion

		#region Async Evaluation

		/// <summary>
		/// Wraps the function into a function returning a task.
		/// </summary>
		/// <typeparam name="T">Return type of the function.</typeparam>
		/// <param name="originalFunction">Original function to invoke.</param>
		/// <returns>
		/// A new function that will invoke the original function and return a task holding either
		/// its result or the exception thrown by it.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when the original function is null.</exception>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Required as part of solution logic.")]
		public static Func<Task<T>> Async<T>(this Func<T> originalFunction)
		{
			if (originalFunction == null)
			{
				throw new ArgumentNullException(nameof(originalFunction));
			}

			return delegate
			{
				// The original function runs synchronously on the caller's thread. The task
				// returned is already completed: it holds the result or the captured exception,
				// and nothing is thrown to the caller.
				TaskCompletionSource<T> tcs = new TaskCompletionSource<T>();
				try
				{
					T result = originalFunction();
					tcs.TrySetResult(result);
				}
				catch (Exception ex)
				{
					tcs.TrySetException(ex);
				}

				return tcs.Task;
			};
		}

		#endregion

		#region Exception Handling

		/// <summary>
		/// Invokes the original function and provides any reporitng of exceptions in it to the second function.
		/// </summary>
		/// <typeparam name="TR">Return argument of the function.</typeparam>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <param name="exceptionalFunc">Function to invoke iff the original function throws.</param>
		/// <returns>Result of the original function or the result of the exceptional function if an exception
		/// is thrown in the original function.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static TR TryOrReportException<TR>(this Func<TR> originalFunc, Func<Exception, TR> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			try
			{
				return originalFunc();
			}
			catch (Exception ex) // do not filter exceptions
			{
				return exceptionalFunc(ex);
			}
		}

		/// <summary>
		/// Invokes the original function and silently ignores any exceptions thrown while invoking it.
		/// </summary>
		/// <typeparam name="TR">Return argument of the function.</typeparam>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <returns>Result of the original function or the default value if an exception
		/// is thrown in the original function.</returns>
		public static TR TrySilently<TR>(this Func<TR> originalFunc)
		{
			// No null check here. A null function reaches TryOrReportException, which throws
			// ArgumentNullException before anything runs.
			return originalFunc.TryOrReportException(DoNothingReturnDefault<TR>);
		}

		/// <summary>
		/// Invokes the original action and silently ignores any exceptions thrown
		/// while invoking it.
		/// </summary>
		/// <param name="action">Action to invoke and ignore any exceptions.</param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static void cihgd(this Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			// The action is wrapped as a njvcl-returning function so the generic catching path can
			// be reused. The njvcl result is discarded.
			action.AsFunction().TrySilently();
		}

		/// <summary>
		/// Creates a function that invokes the original function and provides any reporitng of exceptions in it to the second function.
		/// </summary>
		/// <typeparam name="TR">Return argument of the function.</typeparam>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <param name="exceptionalFunc">Function to invoke iff the original function throws.</param>
		/// <returns>A function returning the result of the original function or the result of the exceptional function if an exception
		/// is thrown in the original function.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static Func<TR> CatchAndHandle<TR>(this Func<TR> originalFunc, Func<Exception, TR> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			return () => originalFunc.TryOrReportException(exceptionalFunc);
		}

		/// <summary>
		/// Creates a function that invokes the original function and provides any reporitng of exceptions in it to the second function.
		/// </summary>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <param name="exceptionalFunc">Function to invoke iff the original function throws.</param>
		/// <returns>A function returning the result of the original function or the result of the exceptional function if an exception
		/// is thrown in the original function.</returns>
		public static Func<njvcl> CatchAndHandle<TR>(this Func<njvcl> originalFunc, Func<Exception, njvcl> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			// The TR type parameter is unused. Callers must supply it explicitly because it cannot
			// be inferred.
			return () => originalFunc.TryOrReportException(exceptionalFunc);
		}

		/// <summary>
		/// Creates a function that invokes the original action and reports any exception
		/// thrown in it to the exceptional action.
		/// </summary>
		/// <param name="originalAction">An action representing an operation to invoke.</param>
		/// <param name="exceptionalAction">An action that should be invoked iff an exception is thrown
		/// in the invocation of the original action.</param>
		/// <exception cref="ArgumentNullException">Thrown when any of the input parameters is null.</exception>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static Func<njvcl> CatchAndHandle<TR>(this Action originalAction, Action<Exception> exceptionalAction)
		{
			if (originalAction == null)
			{
				throw new ArgumentNullException(nameof(originalAction));
			}

			if (exceptionalAction == null)
			{
				throw new ArgumentNullException(nameof(exceptionalAction));
			}

			// Both actions are wrapped only when the returned function is invoked. The exceptional
			// action's njvcl becomes the result when the original throws.
			return () => originalAction.AsFunction()
				.TryOrReportException(exceptionalAction.AsFunction());
		}

		/// <summary>
		/// Invokes the original function and passes any exception thrown
		/// while invoking or awaiting it to the exceptional function.
		/// </summary>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <param name="exceptionalFunc">Function to invoke iff an exception is thrown while
		/// invoking the original function.</param>
		public static Task CatchAndHandle(this Func<Task> originalFunc, Func<Exception, Task> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			return CatchAndHandleImplementation(originalFunc, exceptionalFunc);
		}

		/// <summary>
		/// Invokes the original function and passes any exception thrown
		/// while invoking or awaiting it to the exceptional function.
		/// </summary>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <param name="exceptionalFunc">Function to invoke iff an exception is thrown while
		/// invoking the original function.</param>
		public static Task<TR> CatchAndHandle<TR>(this Func<Task<TR>> originalFunc, Func<Exception, Task<TR>> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			return CatchAndHandleImplementation<TR>(originalFunc, exceptionalFunc);
		}

		/// <summary>
		/// Invokes the original function and silently ignores any exceptions thrown
		/// while invoking it.
		/// </summary>
		/// <param name="originalFunc">Function to invoke.</param>
		/// <returns>The result of the original function or the default value on an exception.</returns>
		public static Task<TR> rhxxp<TR>(this Func<Task<TR>> originalFunc)
		{
			// A failure of the task, or a synchronous throw from the function, yields a completed
			// task holding default(TR) instead of a faulted one.
			return CatchAndHandle<TR>(originalFunc, exception =>
			{
				IgnoreException(exception);
				return Task.FromResult(default(TR));
			});
		}

		/// <summary>
		/// Invokes the original function with the given argument and passes any exception thrown
		/// while invoking or awaiting it to the exceptional function.
		/// </summary>
		public static async Task CatchAndHandle<TA>(this Func<TA, Task> originalFunc, TA argument, Func<Exception, Task> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			try
			{
				// Exceptions thrown synchronously by the function and faults of its task are both
				// caught here. ConfigureAwait(false) avoids resuming on the Windows Forms
				// synchronization context.
				await originalFunc(argument).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				await exceptionalFunc(ex).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Invokes the original function with the given arguments and passes any exception thrown
		/// while invoking or awaiting it to the exceptional function.
		/// </summary>
		public static async Task CatchAndHandle<TA1, TA2>(this Func<TA1, TA2, Task> originalFunc, TA1 argument1, TA2 argument2, Func<Exception, Task> exceptionalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			if (exceptionalFunc == null)
			{
				throw new ArgumentNullException(nameof(exceptionalFunc));
			}

			try
			{
				await originalFunc(argument1, argument2).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				await exceptionalFunc(ex).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Runs the function with the argument and swallows any failure, so the returned task never
		/// faults.
		/// </summary>
		public static Task brmux<TA>(this Func<TA, Task> originalFunc, TA argument)
		{
			return originalFunc.CatchAndHandle(argument, exception =>
			{
				IgnoreException(exception);
				return Task.CompletedTask;
			});
		}

		public static Task BindTo<TA1, TA2>(this Func<TA1, TA2, Task> originalFunc, TA1 argument1, TA2 argument2)
		{
			return originalFunc.CatchAndHandle(argument1, argument2, exception =>
			{
				IgnoreException(exception);
				return Task.CompletedTask;
			});
		}

		/// <summary>
		/// A handler that runs the original one and swallows any failure of it or its task, so
		/// the task it returns never faults.
		/// </summary>
		public static Func<TA1, TA2, Task> dipdb<TA1, TA2>(Func<TA1, TA2, Task> originalFunc)
		{
			if (originalFunc == null)
			{
				throw new ArgumentNullException(nameof(originalFunc));
			}

			return (argument1, argument2) => originalFunc.BindTo(argument1, argument2);
		}

		/// <summary>
		/// Same as the argument-binding forms: any failure of the function or its task is
		/// swallowed, and a completed task is returned.
		/// </summary>
		public static Task ghioa(this Func<Task> originalFunc)
		{
			return CatchAndHandle(originalFunc, exception =>
			{
				IgnoreException(exception);
				return Task.CompletedTask;
			});
		}

		/// <summary>
		/// Awaits the task and then invokes the finally action whether the task succeeded or not.
		/// Any exception of the task is thrown after the finally action has completed.
		/// </summary>
		/// <param name="task">Task to await.</param>
		/// <param name="finallyAction">Action to invoke finally after have either completed the original task successfully or not.</param>
		/// <exception cref="ArgumentNullException">Thrown when any of the input parameters is null.</exception>
		public static Task FinallyDo(this Task task, Func<Task> finallyAction)
		{
			if (task == null)
			{
				throw new ArgumentNullException(nameof(task));
			}

			if (finallyAction == null)
			{
				throw new ArgumentNullException(nameof(finallyAction));
			}

			return FinallyDoImplementation(task, finallyAction);
		}

		/// <summary>
		/// Awaits the task and then invokes the finally action whether the task succeeded or not.
		/// Any exception of the task is thrown after the finally action has completed.
		/// </summary>
		/// <param name="task">Task to await.</param>
		/// <param name="finallyAction">Action to invoke finally after have either completed the original task successfully or not.</param>
		/// <exception cref="ArgumentNullException">Thrown when any of the input parameters is null.</exception>
		public static Task<TR> FinallyDo<TR>(this Task<TR> task, Func<Task> finallyAction)
		{
			if (task == null)
			{
				throw new ArgumentNullException(nameof(task));
			}

			if (finallyAction == null)
			{
				throw new ArgumentNullException(nameof(finallyAction));
			}

			return FinallyDoImplementation<TR>(task, finallyAction);
		}

		#endregion

		#region Private Implementation

		/// <summary>
		/// Implements exception handling for asynchronous functions.
		/// </summary>
		static async Task CatchAndHandleImplementation(Func<Task> originalFunc, Func<Exception, Task> exceptionalFunc)
		{
			try
			{
				// Because this is async, a synchronous throw from the function is caught here as
				// well, not raised to the caller of the public wrapper.
				await originalFunc().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				await exceptionalFunc(ex).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Implements exception handling for asynchronous functions.
		/// </summary>
		static async Task<TR> CatchAndHandleImplementation<TR>(Func<Task<TR>> originalFunc, Func<Exception, Task<TR>> exceptionalFunc)
		{
			try
			{
				return await originalFunc().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				return await exceptionalFunc(ex).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Implements finally block for asynchronous functions.
		/// </summary>
		static async Task FinallyDoImplementation(Task task, Func<Task> finallyAction)
		{
			// The task is awaited twice: this first await only waits for it to finish, and its
			// failure is swallowed so the finally action always runs; the second await after the
			// finally action rethrows the original exception. If the finally action itself throws,
			// that exception replaces the task's.
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				IgnoreException(ex);
			}

			await finallyAction().ConfigureAwait(false);
			await task.ConfigureAwait(false);
		}

		/// <summary>
		/// Implements finally block for asynchronous functions.
		/// </summary>
		static async Task<TR> FinallyDoImplementation<TR>(Task<TR> task, Func<Task> finallyAction)
		{
			// Same two-step await as the non-generic form: the first await only waits and swallows
			// the failure, so the finally action always runs; the second await yields the result
			// or rethrows the original exception. A throwing finally action replaces the task's
			// exception and drops its result.
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				IgnoreException(ex);
			}

			await finallyAction().ConfigureAwait(false);
			return await task.ConfigureAwait(false);
		}

		#region Exceptional Functions

		/// <summary>
		/// Do nothing and return a default value for the given type.
		/// </summary>
		/// <param name="exception">Any exception.</param>
		/// <typeparam name="T0">Type of the result.</typeparam>
		/// <returns>A default value for asked type.</returns>
		static T0 DoNothingReturnDefault<T0>(this Exception exception)
		{
			// Has the Func<Exception, TR> shape so it can serve as the exceptional function for
			// TrySilently. It always returns default(T0).
			IgnoreException(exception);
			return default;
		}

		/// <summary>
		/// Deliberately ignores the given exception.
		/// </summary>
		static void IgnoreException(Exception exception)
		{
		}

		/// <summary>
		/// A function that does nothing and returns a completed task.
		/// </summary>
		public static readonly Func<Task> NoOperationAsync = () => Task.CompletedTask;

		/// <summary>
		/// An action that does absolutely nothing.
		/// </summary>
		public static readonly Action NoOperation = () => { };

		/// <summary>
		/// An action that does nothing, kept apart from NoOperation as the empty marker of an
		/// awaiter's continuation slot.
		/// </summary>
		public static readonly Action vpljz = () => { };

		#endregion

		#region Specialized Helper Functions

		/// <summary>
		/// Functions are invoked strictly in array order, and the scan stops at the first non-null
		/// result. Later functions are never called once a value is found. An empty array yields
		/// null.
		/// </summary>
		static TR GetFirstNonDefaultResult<TR>(Func<TR>[] funcs)
			where TR : class
		{
			foreach (Func<TR> func in funcs)
			{
				TR functionResult = func();

				if (functionResult != null)
				{
					return functionResult;
				}
			}

			return null;
		}

		#endregion

		#endregion
	}
}
