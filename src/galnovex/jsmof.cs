/*
 * A handshake state as the state machine sees it. Each incoming handshake message hands itself to
 * the state through the method for its type (iisgm for rjwhg, HandleServerHandshakeStart for dnbik, and so on), which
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

		enxxq<lygyn> HandleServerHandshakeStart(dnbik message);

		enxxq<lygyn> nexji(mzzbc message);

		enxxq<lygyn> rrals(xnlnt message);

		enxxq<lygyn> lyric(jlsbz message);

		enxxq<lygyn> qiurh(wckqj message);

		enxxq<lygyn> HandleServerHello(npdwn message);

		enxxq<lygyn> HandleEncryptedExtensions(nimti message);

		enxxq<lygyn> HandleFinished(abpwo message);

		enxxq<lygyn> HandleNewSessionTicket(fdfkn message);

		enxxq<lygyn> HandleClientHello(jklav message);

		enxxq<lygyn> HandleEndOfEarlyData(doegy message);

		enxxq<lygyn> ndxuz(ycjqe message);

		enxxq<lygyn> bhvtp(fcthy message);

		enxxq<lygyn> HandleEntryNewStatePseudoMessage(yclbn message);

		enxxq<lygyn> HandleInitKeyUpdatePseudoMessage(xjkzh message);

		enxxq<lygyn> HandleSendNewSessionTicketPseudoMessage(ecrkt message);
	}
}
