namespace galnovex
{
	using System;
	using System.Linq;
	using Rebex.Net;
	using Rebex.Net.Tls13;

	/// <summary>
	/// Per-connection handshake options. Cipher suites, groups and signature algorithms are fixed
	/// at construction, while the other options are settable until Dispose.
	/// </summary>
	internal class HandshakeSettings : IDisposable
	{
		private bool disposed;

		private cqquw context;

		private ajaat<wiwjy> supportedVersions;

		[twiit]
		private xctzq keyStore;

		[twiit]
		private twqcv<StandardCipherSuite> cipherSuites;

		[twiit]
		private twqcv<Rebex.Net.SignedTlsNamedGroup> namedGroups;

		private readonly twqcv<Rebex.Net.NamedGroup> namedGroupIds;

		[twiit]
		private twqcv<jhjqd> signatureAlgorithms;

		private bool allowEarlyData;

		private bool useMiddleboxCompatibility;

		private bool requestClientCertificate;

		private bool strictMode;

		private rhmoy<TlsParameters> parameters;

		private ajaat<zqoqt> additionalExtensions;

		private ajaat<Rebex.Net.PskKeyExchangeMode> pskKeyExchangeModes;

		[twiit]
		private twqcv<ushort> cipherSuiteCodes;

		private ulong sequenceNumber;

		private int? paddingLength;

		public HandshakeSettings(
			twqcv<StandardCipherSuite> cipherSuites,
			twqcv<ushort> cipherSuitesCodePoints,
			twqcv<Rebex.Net.SignedTlsNamedGroup> namedGroupsInfos,
			twqcv<Rebex.Net.NamedGroup> namedGroupIds,
			twqcv<jhjqd> signatureAlgorithms)
		{
			// Any of the three lists being empty makes a handshake impossible, so construction
			// fails early. namedGroupIds is not checked.
			if (cipherSuites.uvgli)
			{
				throw new ArgumentException("Collection cannot be empty.", "cipherSuites");
			}
			if (namedGroupsInfos.uvgli)
			{
				throw new ArgumentException("Collection cannot be empty.", "namedGroupsInfos");
			}
			if (signatureAlgorithms.uvgli)
			{
				throw new ArgumentException("Collection cannot be empty.", "signatureAlgorithms");
			}
			this.cipherSuites = cipherSuites;
			namedGroups = namedGroupsInfos;
			this.namedGroupIds = namedGroupIds;
			this.signatureAlgorithms = signatureAlgorithms;
			supportedVersions = (ajaat<wiwjy>)DefaultSupportedVersions;
			allowEarlyData = false;
			keyStore = new xctzq();
			// Middlebox compatibility is on by default. Early data and client certificate requests
			// are off.
			useMiddleboxCompatibility = true;
			requestClientCertificate = false;
			strictMode = htqxy.japfe;
			parameters = rhmoy<TlsParameters>.tlfzp;
			additionalExtensions = zeayk.dbkll<zqoqt>();
			pskKeyExchangeModes = DefaultPskKeyExchangeModes;
			cipherSuiteCodes = cipherSuitesCodePoints;
			sequenceNumber = fvbcx.mvgpq;
			disposed = false;
		}

		[twiit]
		private static twqcv<wiwjy> DefaultSupportedVersions = (twqcv<wiwjy>)new wiwjy[] { wiwjy.vdfqy, wiwjy.sdien };

		/// <summary>
		/// Code points and group ids are derived from the given suites and group infos, so the
		/// parallel lists stay in the same order.
		/// </summary>
		public HandshakeSettings(twqcv<StandardCipherSuite> cipherSuites, twqcv<Rebex.Net.SignedTlsNamedGroup> namedGroupsInfos, twqcv<jhjqd> signatureAlgorithms)
			: this(
				cipherSuites,
				(twqcv<ushort>)cipherSuites.Select(suite => (ushort)suite).ToArray<ushort>(),
				namedGroupsInfos,
				(twqcv<Rebex.Net.NamedGroup>)namedGroupsInfos.Select(group => group.Value).ToArray<Rebex.Net.NamedGroup>(),
				signatureAlgorithms)
		{
		}

		/// <summary>
		/// Each id becomes an Rebex.Net.SignedTlsNamedGroup built with true as its second argument.
		/// </summary>
		public HandshakeSettings(twqcv<StandardCipherSuite> cipherSuites, twqcv<Rebex.Net.NamedGroup> namedGroupIds, twqcv<jhjqd> signatureAlgorithms)
			: this(
				cipherSuites,
				(twqcv<ushort>)cipherSuites.Select(suite => (ushort)suite).ToArray<ushort>(),
				(twqcv<Rebex.Net.SignedTlsNamedGroup>)namedGroupIds.Select(id => new Rebex.Net.SignedTlsNamedGroup(id, true)).ToArray<Rebex.Net.SignedTlsNamedGroup>(),
				namedGroupIds,
				signatureAlgorithms)
		{
		}

		public cqquw Context
		{
			get
			{
				AssertNotDisposed();
				return context;
			}
			set
			{
				AssertNotDisposed();
				context = value;
			}
		}

		public ajaat<wiwjy> SupportedVersions
		{
			get
			{
				AssertNotDisposed();
				return supportedVersions;
			}
			set
			{
				AssertNotDisposed();
				supportedVersions = value;
			}
		}

		public rhmoy<TlsParameters> Parameters
		{
			get
			{
				AssertNotDisposed();
				return parameters;
			}
			set
			{
				AssertNotDisposed();
				parameters = value;
			}
		}

		public twqcv<StandardCipherSuite> CipherSuites
		{
			get
			{
				AssertNotDisposed();
				return cipherSuites;
			}
		}

		public twqcv<Rebex.Net.SignedTlsNamedGroup> NamedGroups
		{
			get
			{
				AssertNotDisposed();
				return namedGroups;
			}
		}

		public twqcv<Rebex.Net.NamedGroup> NamedGroupIds
		{
			get
			{
				AssertNotDisposed();
				return namedGroupIds;
			}
		}

		public twqcv<jhjqd> SignatureAlgorithms
		{
			get
			{
				AssertNotDisposed();
				return signatureAlgorithms;
			}
		}

		public bool AllowEarlyData
		{
			get
			{
				AssertNotDisposed();
				return allowEarlyData;
			}
			set
			{
				AssertNotDisposed();
				allowEarlyData = value;
			}
		}

		public bool UseMiddleboxCompatibility
		{
			get
			{
				AssertNotDisposed();
				return useMiddleboxCompatibility;
			}
			set
			{
				AssertNotDisposed();
				useMiddleboxCompatibility = value;
			}
		}

		public bool RequestClientCertificate
		{
			get
			{
				AssertNotDisposed();
				return requestClientCertificate;
			}
			set
			{
				AssertNotDisposed();
				requestClientCertificate = value;
			}
		}

		public bool StrictMode
		{
			get
			{
				AssertNotDisposed();
				return strictMode;
			}
			set
			{
				AssertNotDisposed();
				strictMode = value;
			}
		}

		public ajaat<zqoqt> AdditionalExtensions
		{
			get
			{
				AssertNotDisposed();
				return additionalExtensions;
			}
			set
			{
				AssertNotDisposed();
				additionalExtensions = value;
			}
		}

		public ajaat<Rebex.Net.PskKeyExchangeMode> PskKeyExchangeModes
		{
			get
			{
				AssertNotDisposed();
				return pskKeyExchangeModes;
			}
			set
			{
				AssertNotDisposed();
				pskKeyExchangeModes = value;
			}
		}

		/// <summary>
		/// Unlike most members, this property and CipherSuiteCodes work after disposal.
		/// </summary>
		public ulong SequenceNumber
		{
			get
			{
				return sequenceNumber;
			}
			set
			{
				sequenceNumber = value;
			}
		}

		public twqcv<ushort> CipherSuiteCodes
		{
			get
			{
				return cipherSuiteCodes;
			}
		}

		public xctzq KeyStore
		{
			get
			{
				AssertNotDisposed();
				return keyStore;
			}
		}

		/// <summary>
		/// An explicit length of 0 or more turns padding on. Otherwise TlsParameters decide: the
		/// DisableClientHelloPadding option turns it off, and a length of 0 or more turns it on.
		/// </summary>
		public bool UseClientHelloPadding
		{
			get
			{
				int? num = paddingLength;
				int num2 = -1;
				if ((num.GetValueOrDefault() > num2) & (num != null))
				{
					return true;
				}
				if (parameters.hwmbj)
				{
					TlsParameters value = parameters.ybkkv();
					if ((value.Options & TlsOptions.DisableClientHelloPadding) != 0)
					{
						return false;
					}
					return value.xkhrd > -1;
				}
				return false;
			}
		}

		public int ClientHelloPaddingLength
		{
			get
			{
				if (paddingLength.HasValue)
				{
					return paddingLength.Value;
				}
				if (!parameters.hwmbj)
				{
					return -1;
				}
				return parameters.ybkkv().xkhrd;
			}
			set
			{
				// Values below -1 are clamped to -1. Setting -1 stays explicit and overrides the
				// parameters, so UseClientHelloPadding becomes false even if the parameters
				// request padding.
				paddingLength = new int?(Math.Max(-1, value));
			}
		}

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}
			// The flag is set after cleanup, so the cleanup itself still passes AssertNotDisposed.
			Dispose(true);
			disposed = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				keyStore.qioci();
			}
		}

		protected virtual void AssertNotDisposed()
		{
			if (disposed)
			{
				mvphh.vatvz(GetType());
			}
		}

		public virtual pdexh CreateSnapshot()
		{
			return new pdexh(SequenceNumber);
		}

		[twiit]
		private static ajaat<Rebex.Net.PskKeyExchangeMode> DefaultPskKeyExchangeModes = (ajaat<Rebex.Net.PskKeyExchangeMode>)new Rebex.Net.PskKeyExchangeMode[] { Rebex.Net.PskKeyExchangeMode.psk_dhe_ke };
	}
}
