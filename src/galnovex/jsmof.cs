/*
 * A handshake state as the state machine sees it. wvnxt implements it.
 */
using Rebex.Net.Tls13.CryptoServices.KeySchedule;

namespace galnovex
{
	internal interface jsmof
	{
		/// <summary>
		/// The step this state stands for.
		/// </summary>
		zfcqq vahxv { get; }

		/// <summary>
		/// The secret the connection currently writes under, if any.
		/// </summary>
		rhmoy<vnjnr> kzpir { get; }
	}
}
