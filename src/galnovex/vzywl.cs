/*
 * Handshake stages that feed each message to a fallback detector and end the handshake with the
 * fallback result once the detector is ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Security.Certificates;
using AlertProtocol = Rebex.Net.Tls13.AlertProtocol;
using TlsVersion = Rebex.Net.TlsVersion;
namespace galnovex
{
	internal static class vzywl
	{
		public static Func<enxxq<ekxze>, njvcl, evwxl, rwnod<njvcl, enxxq<ekxze>>> lhjlz(nanwb state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			return (message, current, context) =>
			{
				if (!vzywl.ShouldComplete(message.oxhih, state))
				{
					return sycfb.rkstu<enxxq<ekxze>, njvcl>(njvcl.hxcng, message);
				}
				return vzywl.CompleteFallback<ekxze>(state, context);
			};
		}

		public static Func<enxxq<lygyn>, njvcl, evwxl, rwnod<njvcl, enxxq<lygyn>>> dbvhw(nanwb state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			return (flight, current, context) =>
			{
				// Messages flagged IsPseudoMessage are skipped. The first other message that makes the
				// detector ready ends the scan, so later messages in the same flight are never fed
				// to it.
				using (ajaat<qcgpq>.pqdbx enumerator = flight.oxhih.uvdjc.bdawn())
				{
					while (enumerator.MoveNext())
					{
						ekxze message = enumerator.Current.urznc;
						if (!message.IsPseudoMessage && vzywl.ShouldComplete(message, state))
						{
							return vzywl.CompleteFallback<lygyn>(state, context);
						}
					}
				}
				return sycfb.rkstu<enxxq<lygyn>, njvcl>(njvcl.hxcng, flight);
			};
		}

		private static bool ShouldComplete(ekxze message, nanwb state)
		{
			bool result;
			// Once completed, the handler passes every item through untouched. Otherwise the
			// message is recorded first and readiness is tested afterwards.
			if (state.IsCompleted)
			{
				result = false;
			}
			else
			{
				state.ProcessHandshakeMessage(message);
				result = state.IsReady;
			}
			return result;
		}

		private static rwnod<njvcl, enxxq<TR>> CompleteFallback<TR>(nanwb state, evwxl context)
		{
			// changeCipherSpec is null when xmbxg holds any other type.
			lyncd changeCipherSpec = context.xmbxg as lyncd;
			enxxq<TR> result = weexc.xpkin<TR>(state.Complete(changeCipherSpec));
			return sycfb.rkstu<enxxq<TR>, njvcl>(njvcl.hxcng, result);
		}
	}
}
