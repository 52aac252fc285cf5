/*
 * Throw helpers that name the type of a disposed or invalid object, plus blwsf for inspecting a
 * raised exception.
 */
using System;
using System.Threading.Tasks;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal class mvphh
	{
		public static void vatvz(Type type)
		{
			throw new ObjectDisposedException(null, vsbil.yaxws("TLS 1.3: Cannot access a disposed instance ({0}).", type.FullName));
		}

		public static void xvcdw<TObject>()
		{
			throw new InvalidOperationException(vsbil.yaxws("TLS 1.3: Object is not valid ({0}).", typeof(TObject).FullName));
		}

		public static void cgqfx(Exception exc)
		{
			blwsf(null, exc);
		}

		/// <summary>
		/// Looks one level inside an AggregateException and returns early for null, vatat, or a
		/// TaskCanceledException with no inner exception; lwldr and Tls13Exception are then
		/// unwrapped once more.
		/// </summary>
		public static void blwsf(string context, Exception exc)
		{
			Exception exception = exc;
			if (exception is AggregateException)
			{
				exception = exception.InnerException;
			}
			if (exception == null || exception is vatat || exception is TaskCanceledException && exception.InnerException == null)
			{
				return;
			}
			if (exception is lwldr || exception is Tls13Exception)
			{
				exception = exception.InnerException;
			}
		}
	}
}
