/*
 * Decides when a TLS 1.3 handshake falls back to an older version: keeps the first hellos and, once
 * the version is known, builds the fallback result from them and the last ChangeCipherSpec record.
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
	/// Complete turns the stored hellos and the last ChangeCipherSpec record into a wahgh result.
	/// After that, the detector stays completed for good.
	/// </summary>
	internal abstract class nanwb
	{
		public abstract rhmoy<wiwjy> NegotiatedVersion { get; }

		public abstract void ProcessHandshakeMessage(ekxze message);

		protected abstract wahgh CreateResult(lyncd changeCipherSpec);

		protected nanwb(ectur endPointRole)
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
				return !this.IsCompleted && this.NegotiatedVersion.HasValue;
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

		public static nanwb gvymh(ectur endPointRole)
		{
			nanwb result;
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
