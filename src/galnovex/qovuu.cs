/*
 * The TLS 1.3 handshake state factory (aegoi): creates the first client or server state and each
 * next state by its zfcqq code, handing every state the services it takes.
 */
using System;
using System.Collections.Generic;

namespace galnovex
{
	/// <summary>
	/// Each factory builds one set of services in its constructor and passes references to them to
	/// every state it creates, so all states of a handshake share the same serializer, hash
	/// services and key schedule, and Dispose releases those services for all of them.
	/// </summary>
	internal class qovuu : aegoi
	{
		private readonly dhicd serializer;
		private readonly xyahg randomGenerator;
		private readonly oyzyg keyShareGenerator;
		private readonly wyzfa hashServices;
		private readonly HandshakeCipherKeyDeriver keySchedule;
		private readonly mbkyx binderService;
		private readonly hvltl verifyDataService;
		private readonly avpzv ticketService;

		public qovuu()
		{
			// Picks the message serializer by zutnx message code; the ten entries here are the
			// handshake messages the states can read or write.
			serializer = new ithdf(new Dictionary<zutnx, dhicd>
			{
				{ zutnx.qdqfo, new ClientHelloSerializer() },
				{ zutnx.xqjsn, new vcskv() },
				{ zutnx.wizja, new ndzul() },
				{ zutnx.ojphf, new EndOfEarlyDataSerializer() },
				{ zutnx.voxnn, new EncryptedExtensionsSerializer() },
				{ zutnx.mitwd, new CertificateMessageSerializer() },
				{ zutnx.mpvzw, new CertificateRequestSerializer() },
				{ zutnx.nafnd, new CertificateVerifySerializer() },
				{ zutnx.avyph, new rvprx() },
				{ zutnx.eymap, new dcsee() },
			});
			randomGenerator = new xyahg();
			keyShareGenerator = new oyzyg();
			hashServices = new wyzfa();
			// A single key schedule, which the states that derive handshake or traffic secrets and
			// the ticket service all use.
			keySchedule = new HandshakeCipherKeyDeriver(new HandshakeSecretDeriverProvider(), new wezms());
			// The binder, verify-data and ticket services are all built on this one hashServices
			// instance.
			binderService = new mbkyx(hashServices);
			verifyDataService = new hvltl(hashServices);
			// The clock delegate is called each time the ticket logic asks for the current time,
			// so it reads UtcNow at that moment rather than at construction.
			ticketService = new avpzv(new admrq(hashServices, keySchedule, () => DateTime.UtcNow), randomGenerator);
		}

		/// <summary>
		/// Shorthand for latsi with xctzq.lblcq as the owner.
		/// </summary>
		public jsmof bzmju(int id, lmfev log)
		{
			return latsi(id, xctzq.lblcq, log);
		}

		/// <summary>
		/// Shorthand for bxohw with xctzq.lblcq as the owner.
		/// </summary>
		public jsmof ccngd(int id, lmfev log)
		{
			return bxohw(id, xctzq.lblcq, log);
		}

		/// <summary>
		/// The client's first state, which sends the ClientHello.
		/// </summary>
		public jsmof latsi(int id, xctzq owner, lmfev log)
		{
			// The log is set through the initializer after the state is constructed, so the
			// constructor itself runs without it.
			return new hlcwy(this, serializer, id, randomGenerator, keyShareGenerator, ticketService, binderService) { uztiw = log };
		}

		/// <summary>
		/// The server's first state, which waits for the ClientHello.
		/// </summary>
		public jsmof bxohw(int id, xctzq owner, lmfev log)
		{
			return new vgngc(this, serializer, id) { uztiw = log };
		}

		/// <summary>
		/// The failed state of the client (mridd) or the server (rwrpu).
		/// </summary>
		public jsmof vpnpt(jsmof source, zfcqq settings)
		{
			// The cast throws InvalidCastException when source is not a wvnxt, which holds for any
			// state not created from this state chain.
			wvnxt previous = (wvnxt)source;
			switch (settings)
			{
				case zfcqq.mridd:
					return new zrytq(this, previous, serializer);
				case zfcqq.rwrpu:
					return new rwrpu(this, serializer, previous);
				default:
					throw new ArgumentOutOfRangeException("settings");
			}
		}

		/// <summary>
		/// The state that follows source; the owner gives the certificate service and the
		/// connection info of this connection.
		/// </summary>
		public jsmof wnibj(jsmof source, zfcqq settings, xctzq owner)
		{
			// As in vpnpt, source must be a wvnxt; any code not listed below throws
			// ArgumentOutOfRangeException instead of returning a state.
			wvnxt previous = (wvnxt)source;
			switch (settings)
			{
				case zfcqq.hcjsb:
					// owner.jwzik.Value() and owner.dtgnx are read when the state is created, so
					// the owner must already hold them at this point.
					return new iuoew(this, previous, serializer, keyShareGenerator, hashServices, keySchedule, binderService, owner.jwzik.Value());
				case zfcqq.btxld:
					return new ClientWaitForEncryptedExtensionsState(this, previous, serializer, owner.jwzik.Value());
				case zfcqq.tptee:
					return new fvmvh(this, previous, serializer, keySchedule, verifyDataService, owner.dtgnx, owner.jwzik.Value());
				case zfcqq.rhfnk:
					return new abthp(this, serializer, previous);
				case zfcqq.uvzmw:
					return new mfnoe(this, previous, serializer);
				case zfcqq.detwk:
					return new ClientWaitForCertificateVerifyState(this, previous, serializer, owner.dtgnx, owner.jwzik.Value());
				case zfcqq.lvsbt:
					return new nwprw(this, previous, serializer, keySchedule, owner.dtgnx, verifyDataService, ticketService, owner.jwzik.Value());
				case zfcqq.ezidm:
					return new States_Server_ReceivedClientHello(this, serializer, previous, hashServices, randomGenerator, keyShareGenerator, keySchedule, owner.dtgnx, verifyDataService, owner.jwzik.Value(), ticketService, binderService);
				case zfcqq.xsopr:
					return new sqggk(this, serializer, previous);
				case zfcqq.lmfcn:
					return new yhnrg(this, serializer, previous);
				case zfcqq.hmwhi:
					return new ghbye(this, serializer, previous, owner.dtgnx, owner.jwzik.Value());
				case zfcqq.rkhcw:
					return new kwxyk(this, serializer, previous);
				case zfcqq.kdiyt:
					return new ectdy(this, serializer, previous, verifyDataService, keySchedule, owner.jwzik.Value());
				case zfcqq.wuzot:
					return new ServerConnectedState(this, serializer, previous, keySchedule, ticketService);
				default:
					throw new ArgumentOutOfRangeException("settings");
			}
		}

		/// <summary>
		/// Disposes the services in the reverse of their construction order, so the ticket,
		/// verify-data and binder services are released before the key schedule and hash services
		/// they were built on.
		/// </summary>
		public void Dispose()
		{
			ticketService.Dispose();
			verifyDataService.Dispose();
			binderService.Dispose();
			keySchedule.Dispose();
			hashServices.Dispose();
			keyShareGenerator.Dispose();
			randomGenerator.Dispose();
		}
	}
}
