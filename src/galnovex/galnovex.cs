/*
 * Prepares TLS 1.3 handshakes that older peers can still answer, and switches a connection to the
 * legacy TlsSocket path when the peer picks an older version. Enabled versions in TlsParameters
 * become an ordered offer list. A TLS 1.3 ClientHello is merged with a legacy hello built from the
 * same parameters, so one greeting carries both sets of suites and extensions.
 * LegacyFallbackHandlers feed each handshake message to a LegacyFallbackDetector, which keeps the
 * first hellos; once a version is known, it builds a result from the stored ClientHello bytes and
 * the last ChangeCipherSpec record. PrefetchedDataChannel replays bytes already read before
 * reading the real channel again, and TlsFallbackContext carries the channel, socket and legacy
 * socket for that switch.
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
	/// <summary>
	/// Bundles the lower channel, socket, legacy TlsSocket and nvtqt factory. The constructor
	/// rejects null for each one, and the private setters are called only there, so every instance
	/// holds four non-null values that never change.
	/// </summary>
	internal class TlsFallbackContext
	{
		public TlsFallbackContext(kgcaa lowerLayerChannel, ISocket socket, TlsSocket oldTlsSocket, nvtqt entryNodesFactory)
		{
			if (lowerLayerChannel == null)
			{
				throw new ArgumentNullException("lowerLayerChannel");
			}
			if (socket == null)
			{
				throw new ArgumentNullException("socket");
			}
			if (oldTlsSocket == null)
			{
				throw new ArgumentNullException("oldTlsSocket");
			}
			if (entryNodesFactory == null)
			{
				throw new ArgumentNullException("entryNodesFactory");
			}
			this.LowerLayerChannel = lowerLayerChannel;
			this.Socket = socket;
			this.OldTlsSocket = oldTlsSocket;
			this.EntryNodesFactory = entryNodesFactory;
		}
		public kgcaa LowerLayerChannel
		{
			get
			{
				return this.lowerLayerChannel;
			}
			private set
			{
				this.lowerLayerChannel = value;
			}
		}
		public ISocket Socket
		{
			get
			{
				return this.socket;
			}
			private set
			{
				this.socket = value;
			}
		}
		public TlsSocket OldTlsSocket
		{
			get
			{
				return this.oldTlsSocket;
			}
			private set
			{
				this.oldTlsSocket = value;
			}
		}
		public nvtqt EntryNodesFactory
		{
			get
			{
				return this.entryNodesFactory;
			}
			private set
			{
				this.entryNodesFactory = value;
			}
		}
		private kgcaa lowerLayerChannel;
		private ISocket socket;
		private TlsSocket oldTlsSocket;
		private nvtqt entryNodesFactory;
	}
}
namespace galnovex
{
	internal static class TlsConnectionEndExtensions
	{
		/// <summary>
		/// None maps to yjgtu, which LegacyFallbackDetector refuses. Any value outside the three
		/// named cases throws ArgumentOutOfRangeException.
		/// </summary>
		public static ectur ToEndPointRole(this TlsConnectionEnd tlsConnectionEnd)
		{
			switch (tlsConnectionEnd)
			{
			case TlsConnectionEnd.None:
				return ectur.yjgtu;
			case TlsConnectionEnd.Server:
				return ectur.dkeav;
			case TlsConnectionEnd.Client:
				return ectur.lqnch;
			}
			throw new ArgumentOutOfRangeException("tlsConnectionEnd", tlsConnectionEnd.ToString());
		}
	}
}
namespace galnovex
{
	internal static class TlsParametersVersionExtensions
	{
		/// <summary>
		/// True when the enabled flags from fnqkr share at least one bit with protocol, so a
		/// combined mask asks whether any of its versions is enabled.
		/// </summary>
		public static bool HasVersion(this TlsParameters parameters, TlsVersion protocol)
		{
			return (parameters.fnqkr() & protocol) > TlsVersion.None;
		}

		/// <summary>
		/// Versions listed in qlxkg come first, in their listed order, then any still-enabled
		/// versions from TLS 1.3 down to TLS 1.0. For example, enabled TLS12|TLS13 with qlxkg =
		/// [TLS12] gives TLS12 then TLS13. SSL 3.0 is never added on either path.
		/// </summary>
		public static ajaat<wiwjy> GetSupportedVersions(this TlsParameters parameters)
		{
			TlsVersion tlsVersion = parameters.fnqkr();
			bxvus<wiwjy, pwoes<wiwjy>> builder = default(bxvus<wiwjy, pwoes<wiwjy>>);
			wiwjy first = wiwjy.tfphy;
			TlsVersion[] preferred = parameters.qlxkg;
			if (preferred != null && preferred.Length != 0)
			{
				foreach (TlsVersion version in preferred)
				{
					// A preferred version is taken only if all its bits are enabled, and its bits
					// are then cleared, so a repeat in qlxkg and the descending pass below cannot
					// add it twice.
					if (version != TlsVersion.SSL30 && (tlsVersion & version) == version)
					{
						tlsVersion &= ~version;
						TlsParametersVersionExtensions.AddVersion(ref first, ref builder, version);
					}
				}
			}
			if (tlsVersion > TlsVersion.None)
			{
				if ((tlsVersion & TlsVersion.TLS13) > TlsVersion.None)
				{
					TlsParametersVersionExtensions.AddVersion(ref first, ref builder, TlsVersion.TLS13);
				}
				if ((tlsVersion & TlsVersion.TLS12) > TlsVersion.None)
				{
					TlsParametersVersionExtensions.AddVersion(ref first, ref builder, TlsVersion.TLS12);
				}
				if ((tlsVersion & TlsVersion.TLS11) > TlsVersion.None)
				{
					TlsParametersVersionExtensions.AddVersion(ref first, ref builder, TlsVersion.TLS11);
				}
				if ((tlsVersion & TlsVersion.TLS10) > TlsVersion.None)
				{
					TlsParametersVersionExtensions.AddVersion(ref first, ref builder, TlsVersion.TLS10);
				}
				// Reached when the only enabled bits left lie outside TLS 1.0–1.3, such as SSL30,
				// so nothing was added and the empty list is returned.
				if (builder.bcaya && first == wiwjy.tfphy)
				{
					return zeayk.dbkll<wiwjy>();
				}
			}
			ajaat<wiwjy> result = TlsParametersVersionExtensions.BuildResult(ref builder, first);
			if (htqxy.bqmgj && !builder.bcaya)
			{
				builder.chkwc();
			}
			return result;
		}

		/// <summary>
		/// No version gives an empty list. A single version is returned from first alone, with no
		/// builder allocated. Two or more come from the builder, which already holds first at its
		/// head.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static ajaat<wiwjy> BuildResult(ref bxvus<wiwjy, pwoes<wiwjy>> builder, wiwjy first)
		{
			ajaat<wiwjy> result;
			if (builder.bcaya && first == wiwjy.tfphy)
			{
				result = zeayk.dbkll<wiwjy>();
			}
			else if (!builder.bcaya)
			{
				result = builder.icbdu();
			}
			else
			{
				result = first;
			}
			return result;
		}

		/// <summary>
		/// The first version is kept in a plain field, and the builder (capacity 8) is created only
		/// when a second one arrives, with first copied in ahead of it to keep the order. While at
		/// most one version has been added, the builder stays in the initial state that the bcaya
		/// checks test.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void AddVersion(ref wiwjy first, ref bxvus<wiwjy, pwoes<wiwjy>> builder, TlsVersion version)
		{
			if (first == wiwjy.tfphy)
			{
				first = TlsVersionExtensions.ToProtocolVersion(version);
			}
			else
			{
				if (builder.bcaya)
				{
					builder = dvpkv.vlhbb<wiwjy>(8);
					builder.nfvgm(first);
				}
				builder.nfvgm(TlsVersionExtensions.ToProtocolVersion(version));
			}
		}
	}
	internal static class TlsVersionExtensions
	{
		/// <summary>
		/// Only single flags map. A combined mask such as TLS12|TLS13, or SSL30, matches no case
		/// and throws.
		/// </summary>
		public static wiwjy ToProtocolVersion(this TlsVersion tlsVersion)
		{
			switch (tlsVersion)
			{
			case TlsVersion.None:
				return wiwjy.tfphy;
			case TlsVersion.TLS10:
				return wiwjy.xapra;
			case TlsVersion.TLS11:
				return wiwjy.aigko;
			case TlsVersion.TLS12:
				return wiwjy.sdien;
			case TlsVersion.TLS13:
				return wiwjy.vdfqy;
			}
			throw dbrab.jsxtt("tlsVersion", tlsVersion, "Argument is out of range of valid values.");
		}
	}
}
namespace galnovex
{
	internal static class ClientHelloExtensions
	{
		/// <summary>
		/// The merged hello's version field is the value ToProtocolVersion gives for TLS 1.2.
		/// Random and session id come from the legacy hello unless that field is empty, in which
		/// case the TLS 1.3 values are used; slvhp and ypvax always come from the TLS 1.3 hello.
		/// </summary>
		public static jklav MergeWith(this jklav tls13ClientHello, udvmc tls12ClientHello)
		{
			if (tls13ClientHello == null)
			{
				throw new ArgumentNullException("tls13ClientHello");
			}
			if (tls12ClientHello == null)
			{
				throw new ArgumentNullException("tls12ClientHello");
			}
			twqcv<byte> left = eyczm.qvniw<byte>(tls12ClientHello.texae);
			twqcv<byte> random = left.uvgli ? tls13ClientHello.bdqis : tls12ClientHello.texae;
			left = eyczm.qvniw<byte>(tls12ClientHello.qifwj);
			twqcv<byte> sessionId = left.uvgli ? tls13ClientHello.nityq : tls12ClientHello.qifwj;
			twqcv<ushort> legacyCipherSuites = tls12ClientHello.wonuf();
			twqcv<ushort> cipherSuites = tls13ClientHello.vqkxd.izofp(legacyCipherSuites);
			ushort[] value = cipherSuites.bavyf();
			qiird[] legacyExtensions = sxmje.hlbyl(tls12ClientHello).ToArray<qiird>();
			// This must run before the extension loops. It may replace the signature-algorithm
			// extension inside tls13ClientHello, and the second loop then copies the updated
			// extension.
			ClientHelloExtensions.MergeSignatureAlgorithms(legacyExtensions, tls13ClientHello);
			zyngk extensions = zyngk.hmyer();
			// Legacy extensions go first, except those flagged upxkh, and every TLS 1.3 extension
			// follows them.
			foreach (qiird item in legacyExtensions)
			{
				if (!item.upxkh)
				{
					extensions.qeukc(item);
				}
			}
			foreach (qiird item2 in tls13ClientHello.zuafg)
			{
				extensions.qeukc(item2);
			}
			return new jklav(wiwjy.sdien, random, sessionId, value, tls13ClientHello.slvhp, extensions, tls13ClientHello.ypvax);
		}

		/// <summary>
		/// Current schemes keep their order and missing legacy ones are appended. For example,
		/// current [A, B] and legacy [B, C, D] give [A, B, C, D]. With no legacy extension of this
		/// type, or nothing missing, the hello is left untouched.
		/// </summary>
		private static void MergeSignatureAlgorithms(IEnumerable<qiird> legacyExtensions, jklav clientHello)
		{
			if (!legacyExtensions.Any<qiird>())
			{
				return;
			}
			rhmoy<qiird> existing = clientHello.lhdue(gnrok.qxqkn);
			tionk current = existing.ybkkv().ecnzz<tionk>();
			// SingleOrDefault throws InvalidOperationException if the legacy list holds more than
			// one extension of this type.
			qiird legacy = legacyExtensions.SingleOrDefault(extension => extension.mgmcj == gnrok.qxqkn);
			if (legacy == null)
			{
				return;
			}
			// Except also removes repeats, so a scheme listed twice in the legacy extension is
			// appended only once.
			Rebex.Net.NamedGroup[] missing = legacy.ecnzz<tionk>().uduub.Except(current.uduub).ToArray<Rebex.Net.NamedGroup>();
			if (!missing.Any<Rebex.Net.NamedGroup>())
			{
				return;
			}
			tionk merged = new tionk(hhgja.zeujn<Rebex.Net.NamedGroup>(current.uduub, missing), zutnx.qdqfo);
			clientHello.ncjhb(merged);
		}

		public static jklav WithLegacyClientHello(this jklav tls13ClientHello, TlsParameters parameters)
		{
			if (tls13ClientHello == null)
			{
				throw new ArgumentNullException("tls13ClientHello");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			jklav result;
			// With no flag in common with TlsVersion.Any, the TLS 1.3 hello is returned as is.
			// Otherwise a legacy hello is built from the same parameters and merged in.
			if (!TlsParametersVersionExtensions.HasVersion(parameters, TlsVersion.Any))
			{
				result = tls13ClientHello;
			}
			else
			{
				udvmc tls12ClientHello = wmtxp.njwav(parameters, true, null, null, false, false, null);
				result = tls13ClientHello.MergeWith(tls12ClientHello);
			}
			return result;
		}

		public static void AddExtensions(TlsParameters parameters, zyngk extensions)
		{
			ClientHelloExtensions.AddApplicationProtocols(parameters, extensions);
		}

		private static void AddApplicationProtocols(TlsParameters parameters, zyngk extensions)
		{
			string[] applicationLayerProtocols = parameters.GetApplicationLayerProtocols();
			// A null or empty protocol list adds no extension at all, rather than an empty one.
			if (applicationLayerProtocols == null || applicationLayerProtocols.Length == 0)
			{
				return;
			}
			// zutnx.qdqfo is the message type the fallback detectors treat as a ClientHello, the
			// context in which a protocol list is offered.
			uixvz value = new uixvz(applicationLayerProtocols, zutnx.qdqfo);
			extensions.qeukc(value);
		}

		public static udvmc ParseClientHello(twqcv<byte> rawData)
		{
			// Empty input is rejected before any parsing. Otherwise the bytes go to udvmc together
			// with the segment's yuhze value and its count qbpqu.
			if (rawData.uvgli)
			{
				throw new ArgumentException("rawData");
			}
			return new udvmc(rawData.bavyf(), rawData.yuhze, rawData.qbpqu);
		}

		[twiit]
		private static twqcv<ushort> renegotiationInfoCipherSuites = new twqcv<ushort>(new ushort[]
		{
			255
		});
	}
}
namespace galnovex
{
	internal static class ExtensionWriter
	{
		public static void WriteApplicationProtocols(ddacc packetStream, twqcv<string> protocols)
		{
			if (packetStream == null)
			{
				throw new ArgumentNullException("packetStream");
			}
			uixvz value = new uixvz(protocols, zutnx.qdqfo);
			value.qqgkj(packetStream);
		}

		public static void WriteSelectedApplicationProtocol(ddacc packetStream, string protocol)
		{
			if (packetStream == null)
			{
				throw new ArgumentNullException("packetStream");
			}
			// A single chosen protocol is tagged with zutnx.xqjsn, the type the detectors treat as
			// a ServerHello.
			uixvz value = new uixvz(protocol, zutnx.xqjsn);
			value.qqgkj(packetStream);
		}

		public static void WriteUInt16Extension(ddacc packetStream, int number)
		{
			if (packetStream == null)
			{
				throw new ArgumentNullException("packetStream");
			}
			// The cast has no range check, so in the default unchecked context only the low 16
			// bits are written: 65537 becomes 1.
			noivd value = new noivd((ushort)number, zutnx.qdqfo);
			value.qqgkj(packetStream);
		}
	}
}
namespace galnovex
{
	internal class ParametersCertificateProvider : fqlyk
	{
		public ParametersCertificateProvider(TlsParameters parameters)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			this.parameters = parameters;
		}

		/// <summary>
		/// qkalw is handed to target first, then target is passed on to yktrf.yqzwt.
		/// </summary>
		public override void yqzwt(nelnu target)
		{
			target.njkbj(this.parameters.qkalw);
			this.parameters.yktrf.yqzwt(target);
		}

		private readonly TlsParameters parameters;
	}
}
namespace galnovex
{
	/// <summary>
	/// Disposing or shutting down the wrapper does the same to realChannel, so the wrapper owns it.
	/// </summary>
	internal class PrefetchedDataChannel : kgcaa, aqdlw, pksan, IDisposable, kxhcr, dycni
	{
		public PrefetchedDataChannel(kgcaa realChannel, twqcv<byte> data)
		{
			if (realChannel == null)
			{
				throw new ArgumentNullException("realChannel");
			}
			this.realChannel = realChannel;
			this.pendingData = data;
			this.sendGate = new yymrw();
		}

		public void Dispose()
		{
			this.realChannel.Dispose();
		}

		public Task DisposeAsync()
		{
			return this.realChannel.DisposeAsync();
		}

		public bool kpzay()
		{
			return this.sendGate.xwqpj();
		}

		/// <summary>
		/// Buffered bytes are served first. For example, 10 pending bytes and a 4-byte buffer copy
		/// 4 and leave 6, and the next call copies up to those 6. Only when nothing is pending does
		/// a read reach realChannel, and one call never mixes the two sources, so it may return
		/// fewer bytes than the buffer holds.
		/// </summary>
		public Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			Task<int> result;
			// A zero-length buffer completes with gxrzd.fqzoe without touching pending data or the
			// real channel.
			if (data.Count == 0)
			{
				result = gxrzd.fqzoe;
			}
			else if (this.pendingData.uvgli)
			{
				result = this.realChannel.ReceiveAsync(data);
			}
			else
			{
				int num = Math.Min(this.pendingData.qbpqu, data.Count);
				this.pendingData.plpfo(0, num).ozscp(data);
				// xbhle drops the num bytes just copied, so pendingData always starts at the next
				// byte to hand out.
				this.pendingData = this.pendingData.xbhle(num);
				result = gxrzd.soidp<int>(num);
			}
			return result;
		}

		public Task<int> SendAsync(ArraySegment<byte> data)
		{
			Task<int> result;
			// While kpzay reports true, the data is not forwarded, yet the task still completes
			// with the full count.
			if (!this.kpzay())
			{
				result = this.realChannel.SendAsync(data);
			}
			else
			{
				result = gxrzd.soidp<int>(data.Count);
			}
			return result;
		}

		public Task ShutdownAsync()
		{
			return this.realChannel.ShutdownAsync();
		}

		private readonly kgcaa realChannel;

		[twiit]
		private twqcv<byte> pendingData;

		private readonly yymrw sendGate;
	}
}
namespace galnovex
{
	internal static class ChangeCipherSpecHandlers
	{
		public static Func<nfyxl, njvcl, evwxl, rwnod<njvcl, enxxq<lyncd>>> CreateHandler(lmfev log)
		{
			if (log == null)
			{
				throw new ArgumentNullException("log");
			}
			// The as cast yields null when xmbxg holds some type other than lyncd.
			return (record, current, context) =>
			{
				log.okazy(LogLevel.Debug, "TLS", "CipherSpec:ChangeCipherSpec was received.");
				return sycfb.rkstu<enxxq<lyncd>, njvcl>(njvcl.hxcng, weexc.jelqm<lyncd>(context.xmbxg as lyncd));
			};
		}

		public static bool IsChangeCipherSpec(enxxq<nfyxl> record, evwxl context)
		{
			return record.htgty && record.oxhih.buovj == mvaww.rqqst && record.oxhih.lyxka == idujr.jumfq;
		}
	}
}
namespace galnovex
{
	/// <summary>
	/// Complete turns the stored hellos and the last ChangeCipherSpec record into a wahgh result.
	/// After that, the detector stays completed for good.
	/// </summary>
	internal abstract class LegacyFallbackDetector
	{
		public abstract rhmoy<wiwjy> NegotiatedVersion { get; }

		public abstract void ProcessHandshakeMessage(ekxze message);

		protected abstract wahgh CreateResult(lyncd changeCipherSpec);

		protected LegacyFallbackDetector(ectur endPointRole)
		{
			if (endPointRole == ectur.yjgtu)
			{
				throw new ArgumentException("endPointRole");
			}
			this.EndPointRole = endPointRole;
			this.Reset();
		}

		public ectur EndPointRole
		{
			get
			{
				return this.endPointRole;
			}
			private set
			{
				this.endPointRole = value;
			}
		}

		public rhmoy<ekxze> ClientHello
		{
			get
			{
				return this.clientHello;
			}
			set
			{
				this.clientHello = value;
			}
		}

		public rhmoy<ekxze> ServerHello
		{
			get
			{
				return this.serverHello;
			}
			set
			{
				this.serverHello = value;
			}
		}

		/// <summary>
		/// LegacyFallbackHandlers complete the fallback at the first message that makes this true.
		/// </summary>
		public bool IsReady
		{
			get
			{
				return !this.IsCompleted && this.NegotiatedVersion.hwmbj;
			}
		}

		public bool IsCompleted
		{
			get
			{
				return this.isCompleted;
			}
			private set
			{
				this.isCompleted = value;
			}
		}

		/// <summary>
		/// Reset leaves IsCompleted as it is, so a completed detector stays completed.
		/// </summary>
		public void Reset()
		{
			this.ClientHello = rhmoy<ekxze>.tlfzp;
			this.ServerHello = rhmoy<ekxze>.tlfzp;
		}

		/// <summary>
		/// CreateResult reads the stored hellos, so it must run before Reset discards them.
		/// </summary>
		public wahgh Complete(lyncd changeCipherSpec)
		{
			wahgh result = this.CreateResult(changeCipherSpec);
			this.IsCompleted = true;
			this.Reset();
			return result;
		}

		public static LegacyFallbackDetector Create(ectur endPointRole)
		{
			LegacyFallbackDetector result;
			// Every role except lqnch gets the server detector, including yjgtu, because that
			// detector passes dkeav to the base constructor itself.
			if (endPointRole != ectur.lqnch)
			{
				result = new ServerLegacyFallbackDetector();
			}
			else
			{
				result = new ClientLegacyFallbackDetector();
			}
			return result;
		}

		private ectur endPointRole;

		private rhmoy<ekxze> clientHello;

		private rhmoy<ekxze> serverHello;

		private bool isCompleted;
	}
}
namespace galnovex
{
	internal class ClientLegacyFallbackDetector : LegacyFallbackDetector
	{
		public ClientLegacyFallbackDetector() : base(ectur.lqnch)
		{
		}

		public override rhmoy<wiwjy> NegotiatedVersion
		{
			get
			{
				rhmoy<wiwjy> result;
				if (base.ServerHello.hwmbj)
				{
					// The version is read from the stored ServerHello.
					result = base.ServerHello.ybkkv().mibrb();
				}
				else
				{
					result = rhmoy<wiwjy>.tlfzp;
				}
				return result;
			}
		}

		/// <summary>
		/// A zutnx.avyph message clears both hellos and is not stored. After a reset, only the
		/// first qdqfo and first xqjsn messages are kept, and later ones are ignored.
		/// </summary>
		public override void ProcessHandshakeMessage(ekxze message)
		{
			if (message.onaag.zatrk == zutnx.avyph)
			{
				this.Reset();
			}
			if (message.onaag.zatrk == zutnx.qdqfo)
			{
				if (base.ClientHello.jjcvu)
				{
					this.ClientHello = message;
				}
				return;
			}
			if (message.onaag.zatrk != zutnx.xqjsn || base.ServerHello.hwmbj)
			{
				return;
			}
			this.ServerHello = message;
		}

		protected override wahgh CreateResult(lyncd changeCipherSpec)
		{
			// Last throws if the record list is empty.
			nfyxl lastRecord = changeCipherSpec.wolre.Last<nfyxl>();
			// The record's vuoir and tslzd parts are joined into one array, which becomes the
			// vatat's record bytes next to the raw ClientHello bytes.
			twqcv<byte> recordData = hhgja.zeujn<byte>(lastRecord.vuoir, lastRecord.tslzd);
			byte[] recordBytes = recordData.bavyf();
			ekxze serverHello = base.ServerHello.ybkkv();
			twqcv<byte> clientHelloData = base.ClientHello.ybkkv().odkjo;
			wahgh result = new wahgh(rhmoy<ztsuh>.tlfzp, new vatat(base.EndPointRole, base.NegotiatedVersion.ybkkv(), clientHelloData, recordBytes), true);
			// The ServerHello is disposed only after its version and data were taken, and
			// Complete's Reset then drops it.
			serverHello.Dispose();
			return result;
		}
	}
}
namespace galnovex
{
	internal class ServerLegacyFallbackDetector : LegacyFallbackDetector
	{
		public ServerLegacyFallbackDetector() : base(ectur.dkeav)
		{
		}

		public override rhmoy<wiwjy> NegotiatedVersion
		{
			get
			{
				rhmoy<wiwjy> result;
				if (this.ClientHello.hwmbj)
				{
					// The version is derived from the ClientHello alone through zclux.rsvrv, so
					// the server detector never tracks a ServerHello.
					result = dkjoo.edrlu<wiwjy, wiwjy>(this.ClientHello.ybkkv().mibrb(), new rbuys<wiwjy, wiwjy>(version => zclux.rsvrv(version)));
				}
				else
				{
					result = rhmoy<wiwjy>.tlfzp;
				}
				return result;
			}
		}

		public override void ProcessHandshakeMessage(ekxze message)
		{
			if (message.onaag.zatrk == zutnx.avyph)
			{
				this.Reset();
			}
			if (message.onaag.zatrk != zutnx.qdqfo)
			{
				return;
			}
			// Only the first qdqfo message since construction or the last reset is kept.
			if (this.ClientHello.jjcvu)
			{
				this.ClientHello = message;
			}
		}

		protected override wahgh CreateResult(lyncd changeCipherSpec)
		{
			nfyxl lastRecord = changeCipherSpec.wolre.Last<nfyxl>();
			twqcv<byte> clientHelloData = this.ClientHello.ybkkv().odkjo;
			twqcv<byte> recordData = hhgja.zeujn<byte>(lastRecord.vuoir, lastRecord.tslzd);
			byte[] recordBytes = recordData.bavyf();
			wahgh result = new wahgh(rhmoy<ztsuh>.tlfzp, new vatat(base.EndPointRole, base.NegotiatedVersion.ybkkv(), clientHelloData, recordBytes), true);
			// Disposal comes last because the lines above still read this ClientHello.
			this.ClientHello.ybkkv().Dispose();
			return result;
		}
	}
}
namespace galnovex
{
	internal static class LegacyFallbackHandlers
	{
		public static Func<enxxq<ekxze>, njvcl, evwxl, rwnod<njvcl, enxxq<ekxze>>> CreateMessageHandler(LegacyFallbackDetector state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			return (message, current, context) =>
			{
				if (!LegacyFallbackHandlers.ShouldComplete(message.oxhih, state))
				{
					return sycfb.rkstu<enxxq<ekxze>, njvcl>(njvcl.hxcng, message);
				}
				return LegacyFallbackHandlers.CompleteFallback<ekxze>(state, context);
			};
		}

		public static Func<enxxq<lygyn>, njvcl, evwxl, rwnod<njvcl, enxxq<lygyn>>> CreateFlightHandler(LegacyFallbackDetector state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			return (flight, current, context) =>
			{
				// Messages flagged uhhwf are skipped. The first other message that makes the
				// detector ready ends the scan, so later messages in the same flight are never fed
				// to it.
				using (ajaat<qcgpq>.pqdbx enumerator = flight.oxhih.uvdjc.bdawn())
				{
					while (enumerator.MoveNext())
					{
						ekxze message = enumerator.Current.urznc;
						if (!message.uhhwf && LegacyFallbackHandlers.ShouldComplete(message, state))
						{
							return LegacyFallbackHandlers.CompleteFallback<lygyn>(state, context);
						}
					}
				}
				return sycfb.rkstu<enxxq<lygyn>, njvcl>(njvcl.hxcng, flight);
			};
		}

		private static bool ShouldComplete(ekxze message, LegacyFallbackDetector state)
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

		private static rwnod<njvcl, enxxq<TR>> CompleteFallback<TR>(LegacyFallbackDetector state, evwxl context)
		{
			// changeCipherSpec is null when xmbxg holds any other type.
			lyncd changeCipherSpec = context.xmbxg as lyncd;
			enxxq<TR> result = weexc.xpkin<TR>(state.Complete(changeCipherSpec));
			return sycfb.rkstu<enxxq<TR>, njvcl>(njvcl.hxcng, result);
		}
	}
}
namespace galnovex
{
	internal class ChangeCipherSpecPayload
	{
		public byte Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		public twqcv<byte> Data
		{
			get
			{
				return this.data;
			}
		}

		public ChangeCipherSpecPayload()
		{
			this.Type = 1;
			// Data is built once from Type here, so setting Type later leaves Data unchanged.
			this.data = new byte[]
			{
				this.Type
			};
		}

		public const int Value = 1;

		[twiit]
		private twqcv<byte> data;

		private byte type;

		public static readonly ChangeCipherSpecPayload Instance = new ChangeCipherSpecPayload();
	}
}
namespace galnovex
{
	internal class TlsAlert : IEquatable<TlsAlert>
	{
		public nalwt Level
		{
			get
			{
				return this.level;
			}
			private set
			{
				this.level = value;
			}
		}

		public AlertProtocol.AlertDescription Description
		{
			get
			{
				return this.description;
			}
			private set
			{
				this.description = value;
			}
		}

		public scpah Source
		{
			get
			{
				return this.source;
			}
			private set
			{
				this.source = value;
			}
		}

		public bool IsRemote()
		{
			return this.Source == scpah.rqppc;
		}

		public bool IsLocal()
		{
			return this.Source == scpah.jyrzc;
		}

		public bool Equals(TlsAlert other)
		{
			if (other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			return this.Level == other.Level && this.Description == other.Description && this.Source == other.Source;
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
			// The exact-type check makes a subclass instance unequal to a TlsAlert with the same
			// fields.
			return obj.GetType() == this.GetType() && this.Equals((TlsAlert)obj);
		}

		public override int GetHashCode()
		{
			// Example: level 2, description 40, source 1 give ((2*397) ^ 40) ^ 1 = (794 ^ 40) ^ 1
			// = 818 ^ 1 = 819.
			return (((int)this.Level * 397) ^ (int)this.Description) ^ (int)this.Source;
		}

		public string GetDescriptionName()
		{
			return ryxku.cmdzr(this.Description);
		}

		public override string ToString()
		{
			return vsbil.necsc("Alert:{0}, Level:{1}, Source:{2}", ryxku.cmdzr(this.Description), ryxku.kyrpk(this.Level), ryxku.fkbsk(this.Source));
		}

		public string ToMessage()
		{
			return vsbil.necsc(MessageFormat, ryxku.cmdzr(this.Description), ryxku.kyrpk(this.Level), ryxku.fkbsk(this.Source));
		}

		/// <summary>
		/// An alert made without a source is local, jyrzc.
		/// </summary>
		public TlsAlert(nalwt level, AlertProtocol.AlertDescription description) : this(level, description, scpah.jyrzc)
		{
		}

		public TlsAlert(nalwt level, AlertProtocol.AlertDescription description, scpah alertSource)
		{
			ryxku.coupx(level);
			ryxku.aqlgb(description);
			// Rejecting tfphy means Source is never tfphy.
			if (alertSource == scpah.tfphy)
			{
				throw new ArgumentException("alertSource");
			}
			this.Level = level;
			this.Description = description;
			this.Source = alertSource;
		}

		public const int Length = 2;

		private const string MessageFormat = "Alert:{0} (Level:{1}, Source:{2}).";

		private nalwt level;

		private AlertProtocol.AlertDescription description;

		private scpah source;
	}
}
