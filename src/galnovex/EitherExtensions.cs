/*
 * Extension methods on the two-case type ofrid that transform or chain its right case while
 * passing a left case through. Each method checks its delegates for null, then calls yuqzd with
 * one handler for a left value and one for a right value. Left values are cast into an ofrid of
 * the new type. Bind chains a step that may itself return a left value, and FlatMap is another
 * name for Bind.
 */
using System;
using System.Diagnostics;

namespace galnovex
{
	[DebuggerStepThrough]
	internal static class EitherExtensions
	{
		public static ofrid<TL, TRR> MapRight<TL, TR, TRR>(this ofrid<TL, TR> e, Func<TR, TRR> rightSelector)
		{
			if (rightSelector == null)
			{
				throw new ArgumentNullException("selectRightFunc");
			}
			return e.yuqzd((TL l) => (ofrid<TL, TRR>)l, (TR r) => (ofrid<TL, TRR>)rightSelector(r));
		}

		public static ofrid<TRL, TRR> BiMap<TL, TR, TRL, TRR>(this ofrid<TL, TR> e, Func<TL, TRL> leftSelector, Func<TR, TRR> rightSelector)
		{
			if (leftSelector == null)
			{
				throw new ArgumentNullException("selectLeftFunc");
			}
			if (rightSelector == null)
			{
				throw new ArgumentNullException("selectRightFunc");
			}
			return e.yuqzd((TL l) => (ofrid<TRL, TRR>)leftSelector(l), (TR r) => (ofrid<TRL, TRR>)rightSelector(r));
		}

		public static ofrid<TL, TRR> Bind<TL, TR, TRR>(this ofrid<TL, TR> e, Func<TR, ofrid<TL, TRR>> eitherSelector)
		{
			if (eitherSelector == null)
			{
				throw new ArgumentNullException("eitherSelector");
			}
			return e.yuqzd((TL l) => (ofrid<TL, TRR>)l, eitherSelector);
		}

		public static ofrid<TL, TRR> FlatMap<TL, TR, TRR>(this ofrid<TL, TR> e, Func<TR, ofrid<TL, TRR>> eitherSelector)
		{
			return e.Bind(eitherSelector);
		}

		public static ofrid<TL, TRRR> BindWithResult<TL, TR, TRR, TRRR>(this ofrid<TL, TR> e, Func<TR, ofrid<TL, TRR>> eitherSelector, Func<TR, TRR, TRRR> resultSelector)
		{
			if (eitherSelector == null)
			{
				throw new ArgumentNullException("eitherSelector");
			}
			if (resultSelector == null)
			{
				throw new ArgumentNullException("resultSelector");
			}
			// The second Bind passes e.syxxx and the right value from eitherSelector to
			// resultSelector, then wraps the result with the ofrid constructor; a left value from
			// either step passes through unchanged.
			return e.Bind(eitherSelector).Bind((TRR r) => new ofrid<TL, TRRR>(resultSelector(e.syxxx, r)));
		}
	}
}
