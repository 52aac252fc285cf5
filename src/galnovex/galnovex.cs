/*
 * Prepares TLS 1.3 handshakes that older peers can still answer, and switches a connection to the
 * legacy TlsSocket path when the peer picks an older version. A TLS 1.3 ClientHello is merged with
 * a legacy hello built from the same parameters, so one greeting carries both sets of suites and
 * extensions. TlsFallbackContext carries the channel, socket and legacy socket for that switch.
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
