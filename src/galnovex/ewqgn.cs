/*
 * Describes an operation through an int-result task, a byte buffer, a 64-bit value, a cancellation
 * token, a time span and gathered exceptions. Its methods record exceptions, take or return int
 * values, and register an exception handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal interface ewqgn
	{
		Task<int> iogar { get; }

		twqcv<byte> izgkn { get; }

		long bfqyo { get; }

		CancellationToken ydabc { get; }

		bool ycapk { get; }

		int iaifl { get; }

		int wgjgd { get; }

		qltvh utara { get; }

		TimeSpan qcgza { get; }

		IEnumerable<Exception> vxlld { get; }

		rhmoy<Exception> fdqlq { get; }

		void oyfqc(ofrid<Exception, int> handler);

		void ajpvq(Exception exception);

		void lcppm(int value);

		void cwxli();

		void bgefs(Exception exception);

		bool hemjc();

		int tzmlt(int value);

		int zsfvj();

		void ocmym();
	}
}
