/*
 * Builds a converter that deserializes a record's plaintext rxocg bytes into a ztsuh through the
 * given mlkqg, logs it as an alert and wraps it in wahgh. Also tests whether a record is a client
 * hello.
 */
namespace galnovex
{
	internal static class jqfzz
	{
		public static System.Func<enxxq<nfyxl>, enxxq<ztsuh>> ejxpp(mlkqg deserializer, lmfev log)
		{
			if (deserializer == null)
				throw new System.ArgumentNullException(nameof(deserializer));

			if (log == null)
				throw new System.ArgumentNullException(nameof(log));

			return record =>
			{
				var plaintext = record.oxhih;
				ztsuh msg;
				// The stream from rfrkf.ljuoc.skiba is disposed as soon as kmuzj returns, before
				// the message is logged.
				using (var ms = rfrkf.ljuoc.skiba(plaintext.rxocg))
				{
					msg = deserializer.kmuzj(ms);
				}

				PrintAlert(log, msg);

				return weexc.xpkin<ztsuh>(new wahgh(msg, rhmoy<System.Exception>.tlfzp, true));
			};
		}

		static void PrintAlert(lmfev log, ztsuh alert)
		{
			// The kxpxf form is produced only when Debug logging is enabled. The Verbose line is
			// always passed the alert itself.
			if (oasry.bzpua(log, Rebex.LogLevel.Debug))
				oasry.jvivi(log, Rebex.LogLevel.Debug, "TLS", "Alert:{0} was received.", alert.kxpxf());

			oasry.jvivi(log, Rebex.LogLevel.Verbose, "TLS", "Received {0}.", alert);
		}

		public static bool IsClientHello(enxxq<nfyxl> arg, evwxl _)
		{
			// The first gdwex branch always yields true. The second checks the plaintext's buovj
			// and lyxka.
			return arg
				.gdwex<bool>(message => true, plaintext => plaintext.buovj == mvaww.rqqst && plaintext.lyxka == idujr.raham);
		}
	}
}
