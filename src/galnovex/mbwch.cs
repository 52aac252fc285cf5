/*
 * Extension methods that classify a wahgh error by its optional exception ohvti and its optional
 * alert eoszc. Each part is read through mqypa, with one lambda for a present value and a fallback
 * for an absent one. Most predicates return false when the inspected part is absent; eyrym is the
 * exception. nzgih turns an error into the exception to surface, and tdygf turns it into the alert
 * to send.
 */
using Rebex.Net.Tls13;
using System;
using System.Net.Sockets;
using Rebex.Net.Tls13.AlertProtocol;
using Rebex;

namespace galnovex
{
	internal static class mbwch
	{
		/// <summary>
		/// True only when the stored exception is an swwuu.
		/// </summary>
		public static bool jteou(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			rhmoy<Exception> exception = error.ohvti;
			return exception.mqypa<bool>((Exception p0) => { return p0 is swwuu; }, () => { return false; });
		}

		public static bool xtdpo(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			rhmoy<Exception> exception = error.ohvti;
			return exception.mqypa<bool>((Exception p0) => { return p0 is vatat; }, () => { return false; });
		}

		/// <summary>
		/// A cancellation raised while op.nkhik has no cancellation requested, and any vatat, are
		/// returned unwrapped. Exceptions that pgkzp.kwomh matches become a timeout Tls13Exception,
		/// and other exceptions become a general one. With no exception at all, the message is
		/// tvmav, or kzrsr.nvbas of the alert when tvmav is null or empty.
		/// </summary>
		public static System.Exception nzgih(this wahgh error, swaka op)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			return error.ohvti.mqypa<Exception>((Exception p0) =>
				{
					if (p0 is OperationCanceledException && !op.nkhik.IsCancellationRequested)
					{
						return p0;
					}
					if (p0 is vatat)
					{
						return p0;
					}
					if (!pgkzp.kwomh(p0))
					{
						return Tls13Exception.CreateGeneralTls13Exception(error.tvmav, p0, error.eoszc);
					}
					return Tls13Exception.CreateTimeoutTls13Exception(p0);
				},
				() =>
				{
					return Tls13Exception.CreateGeneralTls13Exception(string.IsNullOrEmpty(error.tvmav) ? kzrsr.nvbas(error.eoszc) : error.tvmav, null, error.eoszc);
				});
		}

		/// <summary>
		/// Same test as the first pass-through case of nzgih.
		/// </summary>
		public static bool tyvky(this wahgh error, swaka op)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			return error.ohvti.mqypa<bool>(
				(Exception p0) =>
				{
					return p0 is OperationCanceledException && !op.nkhik.IsCancellationRequested;
				},
				() =>
				{
					return false;
				});
		}

		public static bool pjdok(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			rhmoy<Exception> exception = error.ohvti;
			return exception.mqypa<bool>((Exception p0) => { return p0 is ObjectDisposedException; }, () => { return false; });
		}

		/// <summary>
		/// Unlike tyvky, any OperationCanceledException counts, whatever the token state.
		/// </summary>
		public static bool qcafk(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			if (!error.ohvti.HasValue)
			{
				return false;
			}
			return error.ohvti.Value() is OperationCanceledException;
		}

		/// <summary>
		/// Looks only at the alert.
		/// </summary>
		public static bool jmgyn(this wahgh error)
		{
			return error.eoszc.mqypa<bool>((ztsuh p0) => p0.ejfux == AlertDescription.CloseNotify, () => false);

		}

		/// <summary>
		/// Uses the stored alert if there is one. Otherwise it builds a Fatal alert described by
		/// rnfpg.vwchf of the stored exception, or by InternalError when there is no exception
		/// either.
		/// </summary>
		public static ztsuh tdygf(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}

			return error.eoszc.mqypa<ztsuh>((ztsuh p0) =>
			{
				return p0;
			}, () =>
			{
				var ad = error.ohvti.mqypa<AlertDescription>((Exception p0) => rnfpg.vwchf(p0)
					, () => AlertDescription.InternalError);

				return new ztsuh(nalwt.Fatal, ad);
			});
		}

		/// <summary>
		/// False whenever cqhom is set; otherwise only an OperationCanceledException makes it
		/// false, so an error with no exception yields true.
		/// </summary>
		public static bool eyrym(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}

			return !error.cqhom
				&& error.ohvti.mqypa((Exception p0) => !(p0 is OperationCanceledException), () => true);
		}

		public static bool xbmqr(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			rhmoy<ztsuh> eoszc = error.eoszc;
			return eoszc.mqypa((ztsuh p0) => p0.ejfux == AlertDescription.BadRecordMac, () => false);
		}

		/// <summary>
		/// The same pgkzp.kwomh test that makes nzgih produce a timeout exception.
		/// </summary>
		public static bool zvkkj(this wahgh error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			if (!error.ohvti.HasValue)
			{
				return false;
			}
			return pgkzp.kwomh(error.ohvti.Value());
		}
	}
}
