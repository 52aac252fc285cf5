/*
 * Chains operations over enxxq results, each holding either a value oxhih or a wahgh error spvvk,
 * flagged by upylm. xpkin and jelqm lift an error or a value into a result. Every other method
 * checks upylm first; on an error it returns that error in a result of the new type without
 * calling the value function. Map-style methods wrap a plain return value, while bind-style
 * methods return the function's own result, so a later step can fail too. nfouw alone rewrites the
 * error on its way through.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace galnovex
{
	[DebuggerStepThrough]
	internal static class weexc
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TResult> xpkin<TResult>(this wahgh exc)
		{
			return new enxxq<TResult>(exc);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TResult> jelqm<TResult>(this TResult ok)
		{
			return new enxxq<TResult>(ok);
		}

		/// <summary>
		/// Map: an error moves from enxxq&lt;int&gt; to enxxq&lt;string&gt; unchanged, while a
		/// value 5 with x =&gt; x.ToString() gives a result holding "5".
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> ynenz<TR, TRR>(this enxxq<TR> fr, dpcen<TR, TRR> func)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			TRR result = func(fr.oxhih);

			return new enxxq<TRR>(result);
		}

		/// <summary>
		/// Exactly one of the two functions runs, and excp_func's returned wahgh becomes the new
		/// error.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> nfouw<TR, TRR>(this enxxq<TR> fr, dpcen<wahgh, wahgh> excp_func, dpcen<TR, TRR> func)
		{
			if (fr.upylm)
			{
				wahgh resulte = excp_func(fr.spvvk);
				return new enxxq<TRR>(resulte);
			}

			TRR resultr = func(fr.oxhih);
			return new enxxq<TRR>(resultr);
		}

		/// <summary>
		/// Same as ynenz.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> ecewp<TR, TRR>(this enxxq<TR> fr, dpcen<TR, TRR> func)
		{
			return fr.ynenz<TR, TRR>(func);
		}

		/// <summary>
		/// Map with two extra arguments passed after the value.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> ukron<TR, TA1, TA2, TRR>
			(this enxxq<TR> fr, Func<TR, TA1, TA2, TRR> func, TA1 par1, TA2 par2)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			TRR result = func(fr.oxhih, par1, par2);

			return new enxxq<TRR>(result);
		}

		/// <summary>
		/// Map with one extra argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> ngzau<TR, TA1, TRR>(this enxxq<TR> fr, Func<TR, TA1, TRR> func, TA1 par1)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			TRR result = func(fr.oxhih, par1);

			return new enxxq<TRR>(result);
		}

		/// <summary>
		/// Bind: func's result is returned unchanged, so it may carry a new error.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> faiow<TR, TRR>(this enxxq<TR> fr, dpcen<TR, enxxq<TRR>> func)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			enxxq<TRR> result = func(fr.oxhih);

			return result;
		}

		/// <summary>
		/// Same as faiow.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> qnmhg<TR, TRR>(this enxxq<TR> fr, dpcen<TR, enxxq<TRR>> func)
		{
			return fr.faiow<TR, TRR>(func);
		}

		/// <summary>
		/// Stops on func1's error, then gives func2 both the original value and func1's value;
		/// value 2, func1 yielding 3 and an adding func2 give 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRRR> ounbe<TR, TRR, TRRR>
			(this enxxq<TR> fr, dpcen<TR, enxxq<TRR>> func1, Func<TR, TRR, TRRR> func2)
		{
			if (fr.upylm)
			{
				return new enxxq<TRRR>(fr.spvvk);
			}

			enxxq<TRR> fr_intermediate = func1(fr.oxhih);
			if (fr_intermediate.upylm)
			{
				return new enxxq<TRRR>(fr_intermediate.spvvk);
			}

			TRRR result = func2(fr.oxhih, fr_intermediate.oxhih);

			return new enxxq<TRRR>(result);
		}

		/// <summary>
		/// Bind with one extra argument; the next four methods take two to five, passed in order
		/// after the value.
		/// </summary>
		public static enxxq<TRR> ybpap<TR, TA1, TRR>(this enxxq<TR> fr, Func<TR, TA1, enxxq<TRR>> func, TA1 p)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			return func(fr.oxhih, p);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> yuccj<TR, TA1, TA2, TRR>(this enxxq<TR> fr, Func<TR, TA1, TA2, enxxq<TRR>> func, TA1 p, TA2 p1)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			return func(fr.oxhih, p, p1);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> oubxh<TR, TA1, TA2, TA3, TRR>(this enxxq<TR> fr, Func<TR, TA1, TA2, TA3, enxxq<TRR>> func, TA1 p, TA2 p1, TA3 p2)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			return func(fr.oxhih, p, p1, p2);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> sgvkr<TR, TA1, TA2, TA3, TA4, TRR>(this enxxq<TR> fr, Func<TR, TA1, TA2, TA3, TA4, enxxq<TRR>> func, TA1 p, TA2 p1, TA3 p2, TA4 p3)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			return func(fr.oxhih, p, p1, p2, p3);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static enxxq<TRR> entvq<TR, TA1, TA2, TA3, TA4, TA5, TRR>
			(this enxxq<TR> fr, Func<TR, TA1, TA2, TA3, TA4, TA5, enxxq<TRR>> func, TA1 p, TA2 p1, TA3 p2, TA4 p3, TA5 p4)
		{
			if (fr.upylm)
			{
				return new enxxq<TRR>(fr.spvvk);
			}

			return func(fr.oxhih, p, p1, p2, p3, p4);
		}
	}
}
