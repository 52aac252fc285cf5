/*
 * A handshake state as the state machine sees it. Each incoming handshake message hands itself to
 * the state through the method for its type (iisgm for rjwhg, jkrpn for dnbik, and so on), which
 * answers with the state to move to and the messages to send, or with the failure. wvnxt
 * implements it.
 */
using System;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;

namespace galnovex
{
	internal interface jsmof : IDisposable
	{
		/// <summary>
		/// The step this state stands for.
		/// </summary>
		zfcqq vahxv { get; }

		/// <summary>
		/// Which side of the connection the state belongs to.
		/// </summary>
		ectur bivqk { get; }

		/// <summary>
		/// The secret the connection currently writes under, if any.
		/// </summary>
		rhmoy<vnjnr> kzpir { get; }

		enxxq<lygyn> iisgm(rjwhg message);

		enxxq<lygyn> jkrpn(dnbik message);

		enxxq<lygyn> nexji(mzzbc message);

		enxxq<lygyn> rrals(xnlnt message);

		enxxq<lygyn> lyric(jlsbz message);

		enxxq<lygyn> qiurh(wckqj message);

		enxxq<lygyn> yarza(npdwn message);

		enxxq<lygyn> plhsj(nimti message);

		enxxq<lygyn> oqpgr(abpwo message);

		enxxq<lygyn> asjze(fdfkn message);

		enxxq<lygyn> zvqbq(jklav message);

		enxxq<lygyn> krwfv(doegy message);

		enxxq<lygyn> ndxuz(ycjqe message);

		enxxq<lygyn> bhvtp(fcthy message);

		enxxq<lygyn> dpuoq(yclbn message);

		enxxq<lygyn> acpjr(xjkzh message);

		enxxq<lygyn> qbkjf(ecrkt message);
	}
}
