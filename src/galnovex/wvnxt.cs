/*
 * Holds the state of one handshake step and hands handshake data from step to step. Every state
 * built from an earlier one reuses that state's zmcix, so all steps of one handshake read and
 * write the same recorded messages, secrets, certificate chains and state stack. Incoming messages
 * enter through the public typed methods, which call protected virtual handlers and turn any
 * exception into a failure result. The default handlers reject every message, so subclasses
 * override only the ones their step accepts. yelwm feeds each recorded message into the transcript
 * hash until two messages of type zutnx.avyph have been counted. uzuos builds the session summary
 * and drops the recorded data, and disposal releases hash, chains, secrets and messages.
 */
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Rebex;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal abstract class wvnxt : jsmof, IDisposable, IEquatable<wvnxt>
	{
		/// <summary>
		/// The transcript counts as closed once this many messages of type zutnx.avyph have been
		/// seen; both IsTranscriptClosed and ufgmm stop at this count.
		/// </summary>
		private const int MaxFinishedMessages = 2;

		private readonly ectur endPointRole;

		private readonly aegoi stateFactory;

		private readonly dhicd messageSerializer;

		private readonly zfcqq stateId;

		private bool disposed;

		private rhmoy<prtjh> transcriptHash;

		private rhmoy<jsmof> parentState;

		private long connectionId;

		/// <summary>
		/// One zmcix object is passed by reference from each state to the next, so a change made by
		/// any step is seen by all later steps, and disposing any one state releases data the
		/// others still point to.
		/// </summary>
		private readonly zmcix sharedState;

		/// <summary>
		/// previousState must not be null, because its role, transcript hash and connection id are
		/// read before the other constructor checks anything; it also becomes the parent state.
		/// </summary>
		protected wvnxt(aegoi factory, dhicd serializer, wvnxt previousState, zfcqq state)
			: this(factory, serializer, previousState.bivqk, state, previousState.rzqfj, previousState.hrmsj, previousState)
		{
		}

		private wvnxt(aegoi factory, dhicd serializer, ectur role, zfcqq state, rhmoy<prtjh> hash, long id, rhmoy<wvnxt> previousState)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("handshakeConnectionStateFactory");
			}
			if (serializer == null)
			{
				throw new ArgumentNullException("messageSerializer");
			}
			// The default values of ectur and zfcqq are rejected, so every state has a real role
			// and step.
			if (role == default(ectur))
			{
				throw new ArgumentException("endPointRole");
			}
			if (state == default(zfcqq))
			{
				throw new ArgumentException("state");
			}
			stateFactory = factory;
			messageSerializer = serializer;
			endPointRole = role;
			stateId = state;
			transcriptHash = hash;
			connectionId = id;
			// A chained state takes over the previous state's shared data instead of starting
			// fresh, which keeps the message list and the secrets intact across steps.
			if (previousState.HasValue)
			{
				wvnxt previous = previousState.Value();
				parentState = new rhmoy<jsmof>(previous);
				sharedState = previous.sharedState;
				return;
			}
			// Only the first state of a handshake gets here; it creates every shared collection
			// once and starts with recording switched on (fnhwn true) and no cached summary.
			zmcix shared = new zmcix();
			shared.ohzug = new List<yuivj>();
			sharedState = shared;
			parentState = bwznh.txibv<jsmof>();
			sharedState.yitfc = new Stack<jsmof>();
			sharedState.oaval = default(rhmoy<vnjnr>);
			sharedState.mehbp = 0;
			sharedState.ylggi = new Dictionary<KeyScheduleType, vnjnr>();
			sharedState.tduya = new ziuqi<sivge>();
			sharedState.ubvhk = rhmoy<zqoqt>.tlfzp;
			sharedState.ymdwz = rhmoy<CertificateChain>.tlfzp;
			sharedState.nqkvw = rhmoy<CertificateChain>.tlfzp;
			sharedState.fnhwn = true;
			sharedState.vsooy = null;
			sharedState.lavdq = null;
			sharedState.kyuus = rhmoy<jklav>.tlfzp;
			sharedState.axypr = rhmoy<jklav>.tlfzp;
			sharedState.zoxhl = rhmoy<npdwn>.tlfzp;
			sharedState.ogzmb = rhmoy<npdwn>.tlfzp;
			sharedState.vydxz = null;
		}

		/// <summary>
		/// Used for the first state of a handshake: with no previous state, the private constructor
		/// creates a new zmcix.
		/// </summary>
		protected wvnxt(aegoi factory, dhicd serializer, ectur role, zfcqq state, long id, rhmoy<prtjh> hash)
			: this(factory, serializer, role, state, hash, id, rhmoy<wvnxt>.tlfzp)
		{
		}

		public rhmoy<prtjh> rzqfj
		{
			get { return transcriptHash; }
			// Before the new hash is stored, the messages that ufgmm returns are fed into it
			// again, so it covers everything already recorded. For example, after a hello and one
			// more message, both are hashed into the new object. value must hold a hash, because
			// Value is called on it.
			protected set
			{
				prtjh hash = value.Value();
				using (IEnumerator<ekxze> enumerator = ufgmm().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ekxze message = enumerator.Current;
						hash.lhzkw(message.llgxb);
					}
				}
				transcriptHash = value;
			}
		}

		public lmfev uztiw
		{
			// Falls back to rjusu.bbnry when no logger has been set; Dispose clears the stored
			// logger.
			get { return sharedState.oouwj ?? rjusu.bbnry; }
			internal set
			{
				sharedState.oouwj = value;
			}
		}

		public ziuqi<sivge> ugleg
		{
			get { return xxody.tduya; }
		}

		public efvwe ldqyv
		{
			get { return xxody.lavdq; }
			set
			{
				xxody.lavdq = value;
			}
		}

		public rhmoy<jklav> jqtrb
		{
			get { return xxody.kyuus; }
		}

		public rhmoy<jklav> kcaph
		{
			get { return xxody.axypr; }
		}

		public rhmoy<npdwn> uwtpb
		{
			get { return xxody.zoxhl; }
		}

		public rhmoy<npdwn> bgxui
		{
			get { return xxody.ogzmb; }
		}

		protected aegoi tfcpe
		{
			get { return stateFactory; }
		}

		/// <summary>
		/// Reads through lavdq, so ldqyv must be set before this is used.
		/// </summary>
		protected bool luguo
		{
			get { return xxody.lavdq.qhyej; }
		}

		/// <summary>
		/// Every public handler entry below works the same way: a null message throws
		/// ArgumentNullException to the caller, and any exception from the protected handler is
		/// returned as a failure through wahgh.ykhtn.
		/// </summary>
		public enxxq<lygyn> iisgm(rjwhg message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return pwodw(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleServerHandshakeStart(dnbik message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return cthhx(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> nexji(mzzbc message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return sxjbz(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> rrals(xnlnt message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return wpged(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> lyric(jlsbz message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return zzqyh(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> qiurh(wckqj message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return jxfug(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleServerHello(npdwn message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return nyvjv(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleEncryptedExtensions(nimti message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return vhkpc(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleFinished(abpwo message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return yzjhd(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleNewSessionTicket(fdfkn message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return fjokx(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleClientHello(jklav message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return wkbmq(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleEndOfEarlyData(doegy message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return mnwak(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> ndxuz(ycjqe message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return koghy(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> bhvtp(fcthy message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return ejbqn(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleEntryNewStatePseudoMessage(yclbn message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return qnhjf(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleInitKeyUpdatePseudoMessage(xjkzh message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return tycuc(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		public enxxq<lygyn> HandleSendNewSessionTicketPseudoMessage(ecrkt message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			try
			{
				return lyzft(message);
			}
			catch (Exception ex)
			{
				return wahgh.ykhtn(ex);
			}
		}

		/// <summary>
		/// Looks up the secret for this schedule type in the shared dictionary through apygb.zpmnc.
		/// </summary>
		public virtual rhmoy<vnjnr> hlizf(KeyScheduleType scheduleType)
		{
			return apygb.zpmnc(xxody.ylggi, scheduleType);
		}

		/// <summary>
		/// Takes the entry out of the shared dictionary, so fnzhj and DisposeSecrets no longer
		/// dispose it.
		/// </summary>
		public virtual rhmoy<vnjnr> efvqa(KeyScheduleType scheduleType)
		{
			rhmoy<vnjnr> secret = hlizf(scheduleType);
			xxody.ylggi.Remove(scheduleType);
			return secret;
		}

		/// <summary>
		/// Disposes every stored secret and empties the dictionary. It then resets the current
		/// secret through the kzpir setter.
		/// </summary>
		public void fnzhj()
		{
			using (IEnumerator<KeyValuePair<KeyScheduleType, vnjnr>> enumerator = xxody.ylggi.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<KeyScheduleType, vnjnr> entry = enumerator.Current;
					entry.Value.Dispose();
				}
			}
			xxody.ylggi.Clear();
			kzpir = default(rhmoy<vnjnr>);
		}

		/// <summary>
		/// Runs at most once because of the disposed flag. A failure during cleanup is logged
		/// rather than rethrown, and the finally block still clears the logger and marks the state
		/// as disposed.
		/// </summary>
		public void Dispose()
		{
			if (disposed)
			{
				return;
			}
			try
			{
				dfdhl(true);
			}
			catch (Exception ex)
			{
				oasry.jvivi(sharedState.oouwj ?? rjusu.bbnry, default(LogLevel), "TLS", "HandshakeConnectionState - Exception while disposing: {0}", ex);
			}
			finally
			{
				sharedState.oouwj = null;
				disposed = true;
			}
		}

		/// <summary>
		/// Two states are equal when they share the same step id and connection id, whatever data
		/// they hold; two connections at the same step are not equal.
		/// </summary>
		public bool Equals(wvnxt other)
		{
			if (other == null)
			{
				return false;
			}
			if ((object)this == (object)other)
			{
				return true;
			}
			if (stateId == other.stateId)
			{
				return connectionId == other.connectionId;
			}
			return false;
		}

		public rhmoy<vnjnr> kzpir
		{
			get { return xxody.oaval; }
			// When the new secret holds a value, any earlier entry with the same gmxzy key is
			// removed through efvqa first, so the Add on the next line cannot throw on a duplicate
			// key.
			protected set
			{
				xxody.oaval = value;
				if (xxody.oaval.HasValue)
				{
					vnjnr secret = xxody.oaval.Value();
					efvqa(secret.gmxzy);
					xxody.ylggi.Add(secret.gmxzy, secret);
				}
			}
		}

		public long hrmsj
		{
			get { return connectionId; }
			// The id can be set only while it is still -1, and only to a value of 0 or more. For
			// example, a state made with id -1 accepts 5 once; a second assignment throws
			// InvalidOperationException.
			protected set
			{
				if (connectionId != -1L)
				{
					throw new InvalidOperationException();
				}
				if (value < 0)
				{
					throw new ArgumentException("value");
				}
				connectionId = value;
			}
		}

		public int? vjbzv
		{
			get { return sharedState.vydxz; }
			protected set
			{
				sharedState.vydxz = value;
			}
		}

		public IEnumerable<jsmof> qdint
		{
			get { return sharedState.yitfc; }
		}

		public rhmoy<jsmof> ndcyz
		{
			get { return parentState; }
		}

		/// <summary>
		/// The projection is lazy, so each enumeration reads the shared list as it is at that
		/// moment.
		/// </summary>
		public IEnumerable<ekxze> ohvkj
		{
			get
			{
				List<yuivj> source = xxody.ohzug;
				return source.Select<yuivj, ekxze>(entry => entry.fwvik.Value());
			}
		}

		public ectur bivqk
		{
			get { return endPointRole; }
		}

		public zfcqq vahxv
		{
			get { return stateId; }
		}

		public dhicd kiexd
		{
			get { return messageSerializer; }
		}

		public rhmoy<zqoqt> eptlo
		{
			get { return xxody.ubvhk; }
			set
			{
				xxody.ubvhk = value;
			}
		}

		public rhmoy<CertificateChain> qdnua
		{
			get { return xxody.nqkvw; }
			protected set
			{
				xxody.nqkvw = value;
			}
		}

		public rhmoy<CertificateChain> zwaod
		{
			get { return xxody.ymdwz; }
			protected set
			{
				xxody.ymdwz = value;
			}
		}

		public onnoh zykoh
		{
			// Returns the summary cached by an earlier CreateHandshakeInfo call, or builds and
			// caches it now.
			get { return xxody.vsooy ?? CreateHandshakeInfo(); }
		}

		public virtual IEnumerable<TMessage> zqfwp<TMessage>() where TMessage : ekxze
		{
			return ohvkj.OfType<TMessage>();
		}

		/// <summary>
		/// Uses IndexOf with a yuivj built from messageType, so the first entry that yuivj's
		/// equality matches is returned. The as cast gives null when that message is not a
		/// TMessage.
		/// </summary>
		public virtual rhmoy<TMessage> ndfjr<TMessage>(zutnx messageType) where TMessage : ekxze
		{
			List<yuivj> messages = sharedState.ohzug;
			int index = messages.IndexOf(new yuivj(messageType));
			if (index == -1)
			{
				return rhmoy<TMessage>.tlfzp;
			}
			return messages[index].fwvik.Value() as TMessage;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if ((object)this == obj)
			{
				return true;
			}
			if (obj.GetType() == GetType())
			{
				return Equals((wvnxt)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Combines the same two fields that Equals compares, so equal states get equal hash
			// codes.
			return (int)stateId * 397 ^ connectionId.GetHashCode();
		}

		public override string ToString()
		{
			return vsbil.yaxws("StateId: {0}", stateId);
		}

		/// <summary>
		/// Records one handshake message. Messages without IsPseudoMessage go into the transcript hash and,
		/// if of type avyph, raise the shared count, but only while fewer than two have been
		/// counted. The message that brings the count to 2 is still hashed; later ones are not.
		/// </summary>
		public virtual enxxq<ekxze> yelwm(ekxze handshakeMessage)
		{
			if (handshakeMessage == null)
			{
				throw new ArgumentNullException("handshakeMessage");
			}
			if (!handshakeMessage.IsPseudoMessage && !IsTranscriptClosed())
			{
				if (transcriptHash.HasValue)
				{
					transcriptHash.Value().lhzkw(handshakeMessage.llgxb);
				}
				if (handshakeMessage.onaag.zatrk == zutnx.avyph)
				{
					sharedState.mehbp++;
				}
			}
			// While recording is on, hello messages and messages of type xqjsn are also kept in
			// their own fields, and every message is appended to the shared list.
			if (xxody.fnhwn)
			{
				switch (handshakeMessage.onaag.zatrk)
				{
					case zutnx.qdqfo:
					{
						// axypr always holds the latest qdqfo message, while kyuus keeps only the
						// first, because it is set only while empty. For example, with two hellos,
						// kyuus holds the first and axypr the second.
						jklav hello = (jklav)handshakeMessage;
						xxody.axypr = hello;
						if (xxody.kyuus.NoValue)
						{
							xxody.kyuus = hello;
						}
						break;
					}
					case zutnx.xqjsn:
					{
						npdwn serverMessage = (npdwn)handshakeMessage;
						if (serverMessage.IsHelloRetryRequest)
						{
							xxody.ogzmb = serverMessage;
						}
						else
						{
							xxody.zoxhl = serverMessage;
						}
						break;
					}
				}
				xxody.ohzug.Add(new yuivj(handshakeMessage));
			}
			return handshakeMessage;
		}

		/// <summary>
		/// Serializes the message with the shared serializer and stores the bytes on the message
		/// itself.
		/// </summary>
		public virtual enxxq<ekxze> lelwx(ekxze message)
		{
			twqcv<byte> data = kiexd.rkwzg(message);
			message.odkjo = data;
			return message;
		}

		/// <summary>
		/// Only compiled into DEBUG builds; it reports use of a state after it has been disposed.
		/// </summary>
		[Conditional("DEBUG")]
		protected virtual void itrty()
		{
			if (disposed)
			{
				mvphh.vatvz(GetType());
			}
		}

		/// <summary>
		/// When the role and its matching htqxy flag are both set, recording in yelwm stops for
		/// every state sharing this data.
		/// </summary>
		protected virtual enxxq<bool> yowab()
		{
			if ((bivqk == ectur.lqnch && htqxy.nywzf) || (bivqk == ectur.dkeav && htqxy.aylzo))
			{
				xxody.fnhwn = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves to a new state for step mridd built by the factory with ikfau. When the state is
		/// already at mridd, it stays where it is.
		/// </summary>
		protected virtual enxxq<lygyn> koghy(ycjqe message)
		{
			if (vahxv != zfcqq.mridd)
			{
				return new lygyn(tfcpe.wnibj(this, zfcqq.mridd, ikfau));
			}
			return new lygyn(this);
		}

		/// <summary>
		/// Default rejection: builds a failure from the message's type through ryxku.hsnpp. A
		/// subclass overrides this handler when its step accepts the message.
		/// </summary>
		protected virtual enxxq<lygyn> wpged(xnlnt message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> zzqyh(jlsbz message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> jxfug(wckqj message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> nyvjv(npdwn message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> yzjhd(abpwo message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> fjokx(fdfkn message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> wkbmq(jklav message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> mnwak(doegy message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		/// <summary>
		/// Default handler that returns a failure with no exception attached.
		/// </summary>
		protected virtual enxxq<lygyn> pwodw(rjwhg message)
		{
			return wahgh.ykhtn(rhmoy<Exception>.tlfzp);
		}

		protected virtual enxxq<lygyn> sxjbz(mzzbc message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> ejbqn(fcthy message)
		{
			return wahgh.ykhtn(rhmoy<Exception>.tlfzp);
		}

		protected virtual enxxq<lygyn> vhkpc(nimti message)
		{
			return wahgh.kykcu(ryxku.hsnpp(message.onaag.zatrk));
		}

		protected virtual enxxq<lygyn> cthhx(dnbik message)
		{
			return wahgh.ykhtn(rhmoy<Exception>.tlfzp);
		}

		protected virtual enxxq<lygyn> tycuc(xjkzh message)
		{
			return wahgh.ykhtn(rhmoy<Exception>.tlfzp);
		}

		/// <summary>
		/// Pushes this state onto the shared stack, then picks the next state from the message; the
		/// last lambda keeps that next state and drops the result of the push.
		/// </summary>
		protected virtual enxxq<lygyn> qnhjf(yclbn message)
		{
			return weexc.ounbe<njvcl, lygyn, lygyn>(lmdoq(this), pushed => GetNextState(message), (pushed, next) => next);
		}

		protected virtual enxxq<lygyn> lyzft(ecrkt message)
		{
			return wahgh.ykhtn(rhmoy<Exception>.tlfzp);
		}

		/// <summary>
		/// Uses the state carried in message.FromStateOrig when there is one; otherwise the handshake stays
		/// in this state.
		/// </summary>
		private enxxq<lygyn> GetNextState(yclbn message)
		{
			if (message.FromStateOrig.HasValue)
			{
				return message.FromStateOrig.Value();
			}
			return new lygyn(this);
		}

		/// <summary>
		/// Checks each requested extension's mgmcj against the supported set. Because each miss
		/// overwrites missing, the failure names the last unsupported one. For example, if B and C
		/// of A, B, C are missing, C is reported.
		/// </summary>
		protected enxxq<njvcl> wgbcz(vtijz supported, vtijz requested)
		{
			qiird missing = null;
			using (IEnumerator<qiird> enumerator = requested.zuafg.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					qiird extension = enumerator.Current;
					if (!supported.ValidOccurrence(extension.mgmcj))
					{
						missing = extension;
					}
				}
			}
			if (missing == null)
			{
				return njvcl.hxcng;
			}
			return wahgh.dduhd(ryxku.jcvkm(missing.mgmcj));
		}

		protected xctzq ikfau
		{
			get
			{
				// Falls back to xctzq.lblcq while lavdq has not been set.
				if (xxody.lavdq != null)
				{
					return xxody.lavdq.vnjth;
				}
				return xctzq.lblcq;
			}
		}

		internal zmcix xxody
		{
			get { return sharedState; }
		}

		/// <summary>
		/// Pushes onto the stack that all states of this handshake share, and IsTopState compares
		/// against that stack.
		/// </summary>
		protected virtual enxxq<njvcl> lmdoq(jsmof connectionState)
		{
			if (connectionState == null)
			{
				throw new ArgumentNullException("connectionState");
			}
			sharedState.yitfc.Push(connectionState);
			return njvcl.hxcng;
		}

		/// <summary>
		/// Releases the transcript hash, both certificate chains, the secrets, the recorded
		/// messages and the state stack, then lavdq. Because these all live in the shared zmcix,
		/// every state chained to this one loses them too.
		/// </summary>
		protected virtual void dfdhl(bool disposing)
		{
			if (!disposing)
			{
				return;
			}
			if (transcriptHash.HasValue)
			{
				transcriptHash.Value().Dispose();
			}
			if (xxody.nqkvw.HasValue)
			{
				xxody.nqkvw.Value().Dispose();
			}
			if (xxody.ymdwz.HasValue)
			{
				xxody.ymdwz.Value().Dispose();
			}
			DisposeSecrets();
			DisposeMessages();
			ClearStateStack();
			if (xxody.lavdq != null)
			{
				xxody.lavdq.Dispose();
			}
		}

		/// <summary>
		/// Builds the summary before the messages are dropped, since CreateHandshakeInfo reads the
		/// recorded client message and the server hello. It then clears the stack and switches
		/// recording off through yowab.
		/// </summary>
		protected virtual enxxq<bool> uzuos()
		{
			if ((bivqk == ectur.lqnch && htqxy.nywzf) || (bivqk == ectur.dkeav && htqxy.aylzo))
			{
				CreateHandshakeInfo();
				DisposeMessages();
				ClearStateStack();
				return yowab();
			}
			return false;
		}

		/// <summary>
		/// Lazily yields the recorded messages without IsPseudoMessage, up to and including the second
		/// message of type avyph. For example, for hello, x, avyph, avyph, extra, the extra message
		/// is never reached. The count is written back to mehbp only when the list ends before a
		/// second avyph is found.
		/// </summary>
		protected IEnumerable<ekxze> ufgmm()
		{
			int finishedCount = 0;
			foreach (yuivj entry in sharedState.ohzug)
			{
				ekxze message = entry.fwvik.Value();
				if (!message.IsPseudoMessage)
				{
					yield return message;
				}
				if (message.onaag.zatrk == zutnx.avyph)
				{
					finishedCount++;
				}
				if (finishedCount == MaxFinishedMessages)
				{
					yield break;
				}
			}
			sharedState.mehbp = finishedCount;
		}

		private onnoh CreateHandshakeInfo()
		{
			// The summary holds the peer's chain (zwaod) and this side's own chain (qdnua), so a
			// ticket remembers the server certificate it was issued under. On the client the
			// protocol list comes from the gnrok.mvkvg extension of the latest server hello, on the
			// server from the recorded npygr message.
			bool isClient = bivqk == ectur.lqnch;
			rhmoy<CertificateChain> peerChain = dkjoo.edrlu<CertificateChain, CertificateChain>(qdnua, chain => chain.isjyy());
			ajaat<cqquw> protocols = twqcv<cqquw>.nmkwy;
			if (isClient)
			{
				rhmoy<jklav> serverHello = kcaph;
				rhmoy<qiird> extension = serverHello.Value().FirstOccurrence(gnrok.mvkvg);
				if (extension.HasValue)
				{
					protocols = extension.Value().ecnzz<swtir>().vxcpf;
				}
			}
			else
			{
				rhmoy<fcthy> clientMessage = ndfjr<fcthy>(zutnx.npygr);
				rhmoy<swtir> protocolExtension = clientMessage.Value().aruqq;
				if (protocolExtension.HasValue)
				{
					protocols = protocolExtension.Value().vxcpf;
				}
			}
			// The transcript hash must hold a value here, because Value is called on it without a
			// check.
			HashingAlgorithmId hashAlgorithm = transcriptHash.Value().iqnru;
			rdywt certificates = new rdywt(dkjoo.edrlu<CertificateChain, CertificateChain>(zwaod, chain => chain.isjyy()), peerChain);
			xxody.vsooy = new onnoh(hrmsj, vjbzv, bivqk, certificates, protocols, hashAlgorithm, eptlo);
			return xxody.vsooy;
		}

		/// <summary>
		/// Closed only when the count equals exactly the limit, which ufgmm and yelwm never push
		/// beyond.
		/// </summary>
		private bool IsTranscriptClosed()
		{
			return sharedState.mehbp == MaxFinishedMessages;
		}

		private void DisposeSecrets()
		{
			using (IEnumerator<KeyValuePair<KeyScheduleType, vnjnr>> enumerator = xxody.ylggi.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<KeyScheduleType, vnjnr> entry = enumerator.Current;
					// Disposes the object that xhkkx returns for each secret, then empties the
					// dictionary.
					entry.Value.xhkkx().Dispose();
				}
			}
			xxody.ylggi.Clear();
		}

		private void ClearStateStack()
		{
			// The stack belongs to the shared data, so clearing it here clears it for every state;
			// the parent link is dropped as well.
			sharedState.yitfc.Clear();
			parentState = rhmoy<jsmof>.tlfzp;
		}

		/// <summary>
		/// Disposes each recorded message and empties the list. After this, ndfjr finds nothing and
		/// ohvkj is empty.
		/// </summary>
		private void DisposeMessages()
		{
			using (List<yuivj>.Enumerator enumerator = xxody.ohzug.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					yuivj entry = enumerator.Current;
					entry.fwvik.Value().Dispose();
				}
			}
			xxody.ohzug.Clear();
		}

		private bool IsTopState()
		{
			Stack<jsmof> stack = sharedState.yitfc;
			if (stack.Count != 0)
			{
				// Compares by reference, and an empty stack counts as this state being on top.
				return (object)stack.Peek() == (object)this;
			}
			return true;
		}
	}
}
