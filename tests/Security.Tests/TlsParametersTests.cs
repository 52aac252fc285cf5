using System;
using System.Linq;
using Rebex.Net;
using Xunit;

namespace Security.Tests
{
	public class TlsParametersTests
	{
		[Fact]
		public void VersionMaskKeepsOnlyKnownVersionsAndNamesTheProtocol()
		{
			TlsParameters parameters = new TlsParameters();
			parameters.Version = TlsVersion.TLS12 | TlsVersion.TLS13 | (TlsVersion)64;
			Assert.Equal(TlsVersion.TLS12 | TlsVersion.TLS13, parameters.fnqkr());
			Assert.Equal("TLS", parameters.hngyp());

			parameters.Version = TlsVersion.SSL30 | TlsVersion.TLS10;
			Assert.Equal(TlsVersion.SSL30 | TlsVersion.TLS10, parameters.fnqkr());
			Assert.Equal("TLS/SSL", parameters.hngyp());

			parameters.Version = TlsVersion.SSL30;
			Assert.Equal("SSL", parameters.hngyp());
		}

		[Fact]
		public void ExportSuitesAreDroppedUnlessVulnerableSuitesAreAllowed()
		{
			TlsParameters parameters = new TlsParameters();
			parameters.AllowedSuites = TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256;
			Assert.Equal(TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256, parameters.aqszs());

			parameters.AllowVulnerableSuites = true;
			Assert.Equal(TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256, parameters.aqszs());
		}

		[Fact]
		public void DefaultListsHoldOnlyWhatIsAvailable()
		{
			TlsParameters parameters = new TlsParameters();
			TlsNamedGroup[] groups = parameters.GetNamedGroups().ToArray();
			Assert.NotEmpty(groups);
			Assert.All(groups, group => Assert.True(group.IsAvailable));
			Assert.Equal(groups.Length, parameters.cbnqj().whnys.Count());

			Assert.Equal(TlsSignatureScheme.Ecdsa_secp256r1_sha256, parameters.GetSignatureSchemes().First());
			Assert.Equal(new[] { TlsSymmetricCipherSuite.TLS_AES_128_GCM_SHA256, TlsSymmetricCipherSuite.TLS_AES_256_GCM_SHA384, TlsSymmetricCipherSuite.TLS_CHACHA20_POLY1305_SHA256 }, parameters.GetSymmetricCipherSuites());
		}

		[Fact]
		public void NarrowedListsAreReadBackInOrderWithTheirWireCodes()
		{
			TlsParameters parameters = new TlsParameters();

			parameters.SetSymmetricCipherSuites(TlsSymmetricCipherSuite.TLS_AES_256_GCM_SHA384, new TlsSymmetricCipherSuite("tls_chacha20_poly1305_sha256"));
			Assert.Equal(new[] { TlsSymmetricCipherSuite.TLS_AES_256_GCM_SHA384, TlsSymmetricCipherSuite.TLS_CHACHA20_POLY1305_SHA256 }, parameters.GetSymmetricCipherSuites());
			Assert.Equal(new ushort[] { 0x1302, 0x1303 }, parameters.oqveq().sentw.ToArray());

			TlsNamedGroup p256WithoutKeyShare = new TlsNamedGroup("secp256r1", false);
			parameters.SetNamedGroups(TlsNamedGroup.Secp384r1, p256WithoutKeyShare);
			Assert.Equal(new[] { TlsNamedGroup.Secp384r1, p256WithoutKeyShare }, parameters.GetNamedGroups());
			Assert.Equal(new[] { NamedGroup.secp384r1, NamedGroup.secp256r1 }, parameters.cbnqj().arpyx.ToArray());
			Assert.Equal(new[] { true, false }, parameters.cbnqj().whnys.Select(group => group.GenerateKeyShareInClientHello).ToArray());

			parameters.SetSignatureSchemes(TlsSignatureScheme.Ecdsa_secp256r1_sha256, TlsSignatureScheme.Rsa_pss_rsae_sha256, TlsSignatureScheme.Dsa_sha1);
			Assert.Equal(new[] { TlsSignatureScheme.Ecdsa_secp256r1_sha256, TlsSignatureScheme.Rsa_pss_rsae_sha256, TlsSignatureScheme.Dsa_sha1 }, parameters.GetSignatureSchemes());
			// TLS 1.3 offers no DSA; TLS 1.2 has no code for RSA-PSS here.
			Assert.Equal(new ushort[] { 0x0403, 0x0804 }, parameters.tsfhg().wtvii.Select(code => (ushort)code).ToArray());
			Assert.Equal(new ushort[] { 0x0403, 0x0202 }, parameters.tsfhg().rheqf.Keys.Select(code => (ushort)code).OrderByDescending(code => code).ToArray());

			parameters.SetPskKeyExchangeModes(TlsPskKeyExchangeMode.Psk_ke);
			Assert.Equal(new[] { TlsPskKeyExchangeMode.Psk_ke }, parameters.GetPskKeyExchangeModes());
			Assert.Equal(new[] { PskKeyExchangeMode.psk_ke }, parameters.bqtou().ToArray());
			parameters.xxzbh = true;
			Assert.Equal(new[] { PskKeyExchangeMode.psk_dhe_ke }, parameters.bqtou().ToArray());
		}

		[Fact]
		public void NullDuplicateAndUnknownListEntriesAreRefusedAndTheOldListKept()
		{
			TlsParameters parameters = new TlsParameters();
			TlsSymmetricCipherSuite[] suites = parameters.GetSymmetricCipherSuites().ToArray();

			Assert.Throws<ArgumentNullException>(() => parameters.SetSymmetricCipherSuites(null));
			Assert.Throws<ArgumentException>(() => parameters.SetSymmetricCipherSuites(TlsSymmetricCipherSuite.TLS_AES_128_GCM_SHA256, null));
			Assert.Throws<ArgumentException>(() => parameters.SetSymmetricCipherSuites(new TlsSymmetricCipherSuite("TLS_CUSTOM")));
			Assert.Throws<ArgumentException>(() => parameters.SetSymmetricCipherSuites(TlsSymmetricCipherSuite.TLS_AES_128_GCM_SHA256, new TlsSymmetricCipherSuite("tls_aes_128_gcm_sha256")));
			Assert.Equal(suites, parameters.GetSymmetricCipherSuites());

			Assert.Throws<ArgumentNullException>(() => parameters.SetNamedGroups(null));
			Assert.Throws<ArgumentException>(() => parameters.SetNamedGroups(TlsNamedGroup.X25519, null));
			Assert.Throws<ArgumentException>(() => parameters.SetNamedGroups(TlsNamedGroup.Secp256r1, new TlsNamedGroup("SECP256R1")));

			Assert.Throws<ArgumentNullException>(() => parameters.SetSignatureSchemes(null));
			Assert.Throws<ArgumentException>(() => parameters.SetSignatureSchemes(TlsSignatureScheme.Rsa_pkcs1_sha256, null));
			Assert.Throws<ArgumentException>(() => parameters.SetSignatureSchemes(TlsSignatureScheme.Rsa_pkcs1_sha256, new TlsSignatureScheme("RSA_PKCS1_SHA256")));

			Assert.Throws<ArgumentNullException>(() => parameters.SetPskKeyExchangeModes(null));
			Assert.Throws<ArgumentException>(() => parameters.SetPskKeyExchangeModes(TlsPskKeyExchangeMode.Psk_ke, null));
			Assert.Throws<ArgumentException>(() => parameters.SetPskKeyExchangeModes(TlsPskKeyExchangeMode.Psk_dhe_ke, TlsPskKeyExchangeMode.Psk_dhe_ke));

			// An empty suite list is accepted, but the handshake cannot start with it.
			parameters.SetSymmetricCipherSuites();
			Assert.Throws<TlsException>(() => parameters.oqveq());
		}

		[Fact]
		public void OutOfRangeValuesAndUnknownOptionsAreRefused()
		{
			TlsParameters parameters = new TlsParameters();
			Assert.Throws<ArgumentOutOfRangeException>(() => parameters.MinimumDiffieHellmanKeySize = 256);
			Assert.Throws<ArgumentOutOfRangeException>(() => parameters.MinimumDiffieHellmanKeySize = 32768);
			Assert.Throws<ArgumentOutOfRangeException>(() => parameters.CertificateChainMode = (TlsCertificateChainMode)7);

			galnovex.dyzux options = parameters;
			Assert.Throws<InvalidOperationException>(() => options.vthwl("NoSuchOption", true));
			Assert.Throws<InvalidOperationException>(() => options.frnoh(null));
			options.vthwl(TlsParameters.nxrvt, new[] { TlsVersion.TLS13, TlsVersion.TLS12 });
			Assert.Equal(new[] { TlsVersion.TLS13, TlsVersion.TLS12 }, (TlsVersion[])options.frnoh(TlsParameters.nxrvt));
		}

		[Fact]
		public void NullVerifierRestoresTheDefault()
		{
			TlsParameters parameters = new TlsParameters();
			parameters.CertificateVerifier = CertificateVerifier.AcceptAll;
			parameters.CertificateVerifier = null;
			Assert.Same(CertificateVerifier.Default, parameters.CertificateVerifier);
		}

		[Fact]
		public void ParametersInUseRefuseChangesButTheirClonesDoNot()
		{
			TlsParameters used = new TlsParameters().zxyiq();
			Assert.Throws<InvalidOperationException>(() => used.Version = TlsVersion.TLS13);
			Assert.Throws<InvalidOperationException>(() => used.SetNamedGroups(TlsNamedGroup.X25519));
			Assert.Throws<InvalidOperationException>(() => used.SetSymmetricCipherSuites(TlsSymmetricCipherSuite.TLS_AES_128_GCM_SHA256));

			TlsParameters copy = used.Clone();
			copy.Version = TlsVersion.TLS13;
			Assert.Equal(TlsVersion.TLS13, copy.fnqkr());
		}

		[Fact]
		public void SessionsAreCachedOnlyWhenCachingIsOn()
		{
			TlsParameters parameters = new TlsParameters();
			Assert.Same(galnovex.xtdaa.rppgt, parameters.pwwmw());
			parameters.Options = TlsOptions.DoNotCacheSessions;
			Assert.Null(parameters.pwwmw());
		}
	}
}
