/*
 * Fallback detector of a client: the version is read from the stored ServerHello.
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
	internal class ClientLegacyFallbackDetector : nanwb
	{
		public ClientLegacyFallbackDetector() : base(ectur.lqnch)
		{
		}

		public override rhmoy<wiwjy> NegotiatedVersion
		{
			get
			{
				rhmoy<wiwjy> result;
				if (base.ServerHello.HasValue)
				{
					// The version is read from the stored ServerHello.
					result = base.ServerHello.Value().GetRequestedProtocolVersion();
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
				if (base.ClientHello.NoValue)
				{
					this.ClientHello = message;
				}
				return;
			}
			if (message.onaag.zatrk != zutnx.xqjsn || base.ServerHello.HasValue)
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
			ekxze serverHello = base.ServerHello.Value();
			twqcv<byte> clientHelloData = base.ClientHello.Value().odkjo;
			wahgh result = new wahgh(rhmoy<ztsuh>.tlfzp, new vatat(base.EndPointRole, this.NegotiatedVersion.Value(), clientHelloData, recordBytes), true);
			// The ServerHello is disposed only after its version and data were taken, and
			// Complete's Reset then drops it.
			serverHello.Dispose();
			return result;
		}
	}
}
