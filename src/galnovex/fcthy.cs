/*
 * Carries the server-side negotiation outcome as a pseudo-message. The constructor captures the
 * protocol info, cipher suite, hash, key share, pre-shared key, two entry lists, session state,
 * certificate chains and a name, and guarded getters hand them back. A separate store of items
 * keyed by named group is filled with bwykl, read with rbtcm and fetiu, and emptied by qumle,
 * which disposal also calls. A visitor processes the object through bhvtp in
 * BuildToStateSimulateMove.
 */
using System.Collections.Generic;
using Rebex.Net.Tls13;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Holds the parameters the server settled on for one handshake, plus a mutable set of
	/// negotiated items keyed by Rebex.Net.NamedGroup. Every public member calls oioqv() first, so no member
	/// bypasses that check.
	/// </summary>
	internal class fcthy : ekxze
	{
		public const string pyqwg = "ServerNegotiatedParams";
		private readonly fpsrv negotiatedItems;
		private readonly HashingAlgorithmId hashAlgorithm;
		private readonly dnbik sessionState;
		private rhmoy<swtir> optionalExtension;
		private twqcv<CertificateChain> certificateChains;
		private readonly string name;
		private readonly wiwjy protocolInfo;
		private readonly StandardCipherSuite cipherSuite;
		private rhmoy<shhxp> keyShare;
		private rhmoy<ybese> preSharedKey;
		private twqcv<jhjqd> primaryEntries;
		private twqcv<jhjqd> secondaryEntries;

		public fcthy(wiwjy protocolInfo, StandardCipherSuite cipherSuite, HashingAlgorithmId hashAlgorithm, rhmoy<shhxp> keyShare, rhmoy<ybese> preSharedKey, twqcv<jhjqd> primaryEntries, twqcv<jhjqd> secondaryEntries, dnbik sessionState, rhmoy<swtir> optionalExtension, twqcv<CertificateChain> certificateChains, string name)
		{
			this.protocolInfo = protocolInfo;
			this.cipherSuite = cipherSuite;
			this.keyShare = keyShare;
			this.preSharedKey = preSharedKey;
			this.primaryEntries = primaryEntries;
			this.secondaryEntries = secondaryEntries;
			// The item store is created empty for each instance rather than passed in, so this
			// object owns it and clears it on disposal.
			negotiatedItems = new fpsrv();
			this.hashAlgorithm = hashAlgorithm;
			this.sessionState = sessionState;
			this.optionalExtension = optionalExtension;
			this.certificateChains = certificateChains;
			// A null name is stored as an empty string, so xwypy never returns null.
			this.name = name ?? string.Empty;
		}

		public wiwjy tbmqj
		{
			get
			{
				oioqv();
				return protocolInfo;
			}
		}

		public StandardCipherSuite fjrht
		{
			get
			{
				oioqv();
				return cipherSuite;
			}
		}

		public rhmoy<shhxp> gkxjk
		{
			get
			{
				oioqv();
				return keyShare;
			}
		}

		public Rebex.Net.NamedGroup oqssu
		{
			get
			{
				oioqv();
				// When no key share is present this falls back to Rebex.Net.NamedGroup.None instead of failing.
				return gkxjk.mqypa<Rebex.Net.NamedGroup>((shhxp entry) => entry.wgfta, () => Rebex.Net.NamedGroup.None);
			}
		}

		public rhmoy<ybese> foily
		{
			get
			{
				oioqv();
				return preSharedKey;
			}
		}

		public bool wzkxn
		{
			get
			{
				oioqv();
				// True exactly when the pre-shared key option holds a value.
				return foily.HasValue;
			}
		}

		public twqcv<jhjqd> prbkn
		{
			get
			{
				oioqv();
				return primaryEntries;
			}
		}

		public twqcv<jhjqd> xltcw
		{
			get
			{
				oioqv();
				return secondaryEntries;
			}
		}

		public override string pjhaq()
		{
			oioqv();
			return pyqwg;
		}

		public override bool IsPseudoMessage
		{
			get
			{
				oioqv();
				return true;
			}
		}

		public IEnumerable<ymzwh> sltaq
		{
			get
			{
				oioqv();
				return negotiatedItems.vkwfp;
			}
		}

		public HashingAlgorithmId mmzlb
		{
			get
			{
				oioqv();
				return hashAlgorithm;
			}
		}

		public dnbik htqrl
		{
			get
			{
				oioqv();
				return sessionState;
			}
		}

		public rhmoy<swtir> aruqq
		{
			get
			{
				oioqv();
				return optionalExtension;
			}
		}

		public twqcv<CertificateChain> fuqyz
		{
			get
			{
				oioqv();
				return certificateChains;
			}
		}

		public string xwypy
		{
			get
			{
				oioqv();
				return name;
			}
		}

		public virtual bool ncasi()
		{
			oioqv();
			// A certificate request is wanted only when no pre-shared key was negotiated and the
			// session state requires one; with a pre-shared key this returns false whatever the
			// session state says.
			return !wzkxn && htqrl.IsCertRequestRequired();
		}

		public virtual bool pxjnf()
		{
			oioqv();
			// Unlike ncasi, this ignores whether a pre-shared key was negotiated and asks only the
			// session state.
			return htqrl.IsMandatoryCertRequired();
		}

		public void bwykl(ymzwh item)
		{
			oioqv();
			negotiatedItems.suvsg(item);
		}

		public ymzwh rbtcm(Rebex.Net.NamedGroup key)
		{
			oioqv();
			return negotiatedItems.cyzvu(key);
		}

		public bool fetiu(Rebex.Net.NamedGroup key)
		{
			oioqv();
			return negotiatedItems.fiwbb(key);
		}

		public void qumle()
		{
			oioqv();
			negotiatedItems.rizpn();
		}

		protected override int adymo()
		{
			return 0;
		}

		protected override zutnx GetMessageType()
		{
			return zutnx.npygr;
		}

		protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof visitor)
		{
			return visitor.bhvtp(this);
		}

		protected override void pbyhi(bool disposing)
		{
			if (disposing)
			{
				qumle();
			}
		}
	}
}
