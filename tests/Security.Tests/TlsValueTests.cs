using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TickClock = Rebex.Internal.TickClock;
using Rebex.Net;
using Xunit;

namespace Security.Tests
{
	public class TlsValueTests
	{
		[Fact]
		public void SignatureSchemesAreParsedByNameAndUnknownNamesRefused()
		{
			Assert.Equal(TlsSignatureScheme.Rsa_pss_rsae_sha256, new TlsSignatureScheme("rsa_pss_rsae_sha256"));
			Assert.True(TlsSignatureScheme.Ecdsa_secp256r1_sha256.IsAvailableInTLS13);
			Assert.False(TlsSignatureScheme.Rsa_pss_rsae_sha256.IsAvailableInTLS12);
			Assert.False(TlsSignatureScheme.Dsa_sha1.IsAvailableInTLS13);
			Assert.True(TlsSignatureScheme.Rsa_pkcs1_sha256.IsAvailableInTLS12WithRsa);
			Assert.False(TlsSignatureScheme.Ecdsa_sha1.IsAvailableInTLS12WithRsa);
			Assert.Throws<ArgumentException>(() => new TlsSignatureScheme("rsa_md2"));
		}

		[Fact]
		public void PskModesCompareWithoutCaseAndUnknownModesAreRefused()
		{
			Assert.Equal(TlsPskKeyExchangeMode.Psk_ke, new TlsPskKeyExchangeMode("PSK_KE"));
			Assert.NotEqual(TlsPskKeyExchangeMode.Psk_ke, TlsPskKeyExchangeMode.Psk_dhe_ke);
			Assert.Throws<ArgumentException>(() => new TlsPskKeyExchangeMode("psk_none"));
		}

		[Fact]
		public void SymmetricSuitesMapToTheStandardSuiteWhateverTheCase()
		{
			TlsSymmetricCipherSuite suite = new TlsSymmetricCipherSuite("tls_aes_128_gcm_sha256");
			Assert.Equal(TlsSymmetricCipherSuite.TLS_AES_128_GCM_SHA256, suite);
			Assert.Equal(Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_GCM_SHA256, suite.esgkf().Value());
			Assert.False(new TlsSymmetricCipherSuite("TLS_CUSTOM").esgkf().HasValue);
			Assert.Throws<ArgumentNullException>(() => new TlsSymmetricCipherSuite(null));
			Assert.Throws<ArgumentException>(() => new TlsSymmetricCipherSuite(""));
		}

		[Fact]
		public void SessionCacheKeepsOneRealSessionPerKeyAndSkipsPlaceholders()
		{
			byte[] id = Guid.NewGuid().ToByteArray();
			string key = TlsSession.gfgmg(id);
			TlsSession.ntrxb(key, null);
			Assert.Null(TlsSession.uucvk(key));

			TlsSession session = new TlsSession(id, new byte[48], null, null, false, TlsProtocol.TLS12, 0xc02f);
			TlsSession.ntrxb(key, session);
			Assert.Same(session, TlsSession.uucvk(key));
			Assert.Throws<ArgumentException>(() => TlsSession.ntrxb(key, new TlsSession(id, new byte[48], null, null, false, TlsProtocol.TLS12, 0xc02f)));
		}

		[Fact]
		public void NewSessionsExpireAfterFiveMinutesAndReusedOnesAfterThirtyIdleMinutes()
		{
			MethodInfo isExpired = typeof(TlsSession).GetMethod("IsExpired", BindingFlags.Instance | BindingFlags.NonPublic);
			const long Minute = 60 * 1000;

			TlsSession fresh = new TlsSession(new byte[] { 1 }, new byte[48], null, null, false, TlsProtocol.TLS12, 0xc02f);
			long start = TickClock.Now;
			Assert.False((bool)isExpired.Invoke(fresh, new object[] { start + 4 * Minute }));
			Assert.True((bool)isExpired.Invoke(fresh, new object[] { start + 6 * Minute }));

			TlsSession reused = new TlsSession(new byte[] { 2 }, new byte[48], null, null, false, TlsProtocol.TLS12, 0xc02f);
			reused.SetNewSessionUsage();
			long used = TickClock.Now;
			Assert.False((bool)isExpired.Invoke(reused, new object[] { used + 29 * Minute }));
			Assert.True((bool)isExpired.Invoke(reused, new object[] { used + 31 * Minute }));
			Assert.True((bool)isExpired.Invoke(reused, new object[] { start + 25 * 60 * Minute }));
		}

		[Fact]
		public void NamedGroupsAreParsedByNameAndUnknownNamesRefused()
		{
			Assert.Equal(TlsNamedGroup.Secp256r1, new TlsNamedGroup("SECP256R1"));
			Assert.NotEqual(TlsNamedGroup.Secp256r1, new TlsNamedGroup("secp256r1", false));
			Assert.Throws<ArgumentException>(() => new TlsNamedGroup("secp112r1"));
		}

		[Fact]
		public void SupportedGroupsExtensionIsReadBackAsWritten()
		{
			NamedGroup[] groups = { NamedGroup.x25519, NamedGroup.secp256r1, NamedGroup.secp384r1 };
			byte[] wire;
			using (galnovex.ddacc writer = galnovex.rfrkf.EmptyByteStream.zvdwn())
			{
				new galnovex.tionk(groups, galnovex.zutnx.qdqfo).qqgkj(writer);
				wire = writer.vgtka().bavyf();
			}
			Assert.Equal(new byte[] { 0x00, 0x0a, 0x00, 0x08, 0x00, 0x06, 0x00, 0x1d, 0x00, 0x17, 0x00, 0x18 }, wire);

			var read = new galnovex.tionk(new galnovex.twqcv<byte>(wire, 2, wire.Length - 2), galnovex.zutnx.qdqfo);
			Assert.Equal(groups, read.uduub.ToArray());

			byte[] odd = { 0x00, 0x03, 0x00, 0x01, 0x00 };
			Assert.Throws<galnovex.ntqwj>(() => new galnovex.tionk(odd, galnovex.zutnx.qdqfo));
		}
	}
}
