using System;
using Rebex.Net.Tls13;
using Rebex.Net.Tls13.AlertProtocol;

namespace galnovex {
internal static class rnfpg {
	#region comment
	/// <summary>
	/// Gets the alert description carried by the exception, or InternalError if there is none.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="exception" /> is <c>null</c>.</exception>
	#endregion
	public static AlertDescription  vwchf(this Exception exception) {
		if (exception == null) {
			throw new ArgumentNullException("exception");
		}
		// Any exception that is not a Tls13Exception maps to InternalError.
		Tls13Exception tlsException = exception as Tls13Exception;
		if (tlsException == null) {
			return AlertDescription.InternalError;
		}
		rhmoy<ztsuh> alert = tlsException.Tls13Alert;
		// A Tls13Exception without an alert also falls back to InternalError.
		return alert.mqypa<AlertDescription>(item => item.ejfux, () => AlertDescription.InternalError);
	}
}
}
