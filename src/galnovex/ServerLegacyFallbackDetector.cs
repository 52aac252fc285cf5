/*
 * Fallback detector of a server: the version is derived from the stored ClientHello.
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
	internal class ServerLegacyFallbackDetector : nanwb
	{
		public ServerLegacyFallbackDetector() : base(ectur.dkeav)
		{
		}

		public override rhmoy<wiwjy> NegotiatedVersion
		{
			get
			{
				rhmoy<wiwjy> result;
				if (this.ClientHello.HasValue)
				{
					// The version is derived from the ClientHello alone through zclux.rsvrv, so
					// the server detector never tracks a ServerHello.
					result = dkjoo.edrlu<wiwjy, wiwjy>(this.ClientHello.Value().GetRequestedProtocolVersion(), new rbuys<wiwjy, wiwjy>(version => zclux.rsvrv(version)));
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
			if (this.ClientHello.NoValue)
			{
				this.ClientHello = message;
			}
		}

		protected override wahgh CreateResult(lyncd changeCipherSpec)
		{
			nfyxl lastRecord = changeCipherSpec.wolre.Last<nfyxl>();
			twqcv<byte> clientHelloData = this.ClientHello.Value().odkjo;
			twqcv<byte> recordData = hhgja.zeujn<byte>(lastRecord.vuoir, lastRecord.tslzd);
			byte[] recordBytes = recordData.bavyf();
			wahgh result = new wahgh(rhmoy<ztsuh>.tlfzp, new vatat(base.EndPointRole, this.NegotiatedVersion.Value(), clientHelloData, recordBytes), true);
			// Disposal comes last because the lines above still read this ClientHello.
			this.ClientHello.Value().Dispose();
			return result;
		}
	}
}
