/*
 * Declares the provider contracts a TLS implementation draws on: cipher suite lookup and cipher
 * creation, signing and verification, pre-shared keys, handshake parameters, key exchange and key
 * shares, transcript hashing, the key schedule and a ClientHello callback. Lookups are keyed by
 * StandardCipherSuite, an iehdp group or key objects. Every contract except
 * ITlsHandshakeParameters and IClientHelloHandler extends IDisposable, so callers dispose what
 * they create. The key schedule takes and returns urmox secrets, with ITranscriptHash supplying
 * the hashed handshake.
 */
using System;
using System.Collections.Concurrent;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Security.Cryptography;

namespace Rebex.Internal
{
	internal interface ICipherSuiteProvider : IDisposable
	{
		mnsld GetCipherInfo(StandardCipherSuite cipherSuite);

		bool IsSupported(StandardCipherSuite cipherSuite);

		pktjn GetHashProvider(StandardCipherSuite cipherSuite);

		brlbv GetKeyScheduleProvider(StandardCipherSuite cipherSuite);

		nmtgy GetAeadProvider(StandardCipherSuite cipherSuite);

		vjwcd<StandardCipherSuite> GetSupportedCipherSuites();
	}

	internal interface IRecordCipherSuiteProvider : ICipherSuiteProvider, IDisposable
	{
		ynvfv CreateEncryptor(StandardCipherSuite cipherSuite, gcivd keys, ljhjb options);

		ynvfv CreateEncryptor(StandardCipherSuite cipherSuite, gcivd keys);

		kdwhe CreateDecryptor(StandardCipherSuite cipherSuite, gcivd keys, ljhjb options);

		kdwhe CreateDecryptor(StandardCipherSuite cipherSuite, gcivd keys);
	}

	/// <summary>
	/// This mirrors IRecordCipherSuiteProvider, but it takes vtblm keys instead of gcivd and
	/// returns different encryptor and decryptor types.
	/// </summary>
	internal interface ITrafficCipherSuiteProvider : ICipherSuiteProvider, IDisposable
	{
		IConfigurableCipher CreateEncryptor(StandardCipherSuite cipherSuite, vtblm keys, ljhjb options);

		IConfigurableCipher CreateEncryptor(StandardCipherSuite cipherSuite, vtblm keys);

		xcodt CreateDecryptor(StandardCipherSuite cipherSuite, vtblm keys, ljhjb options);

		xcodt CreateDecryptor(StandardCipherSuite cipherSuite, vtblm keys);
	}

	internal interface IConfigurableCipher : cplbo, emydv, IDisposable
	{
		void Configure(zltja settings);
	}

	internal interface IConfigurableMac : cplbo, emydv, IDisposable
	{
		void Configure(qbedh settings);
	}

	internal interface ISignatureProvider : IDisposable
	{
		bool Verify(spxgz key, uqadt data, vjwcd<byte> signature, HashingAlgorithmId hashAlgorithm);

		vjwcd<byte> Sign(spxgz key, uqadt data, HashingAlgorithmId hashAlgorithm);
	}

	/// <summary>
	/// Its members match ISignatureProvider exactly, yet the types are distinct, so an object can
	/// be used as both only if it implements both.
	/// </summary>
	internal interface IPeerSignatureProvider : IDisposable
	{
		bool Verify(spxgz key, uqadt data, vjwcd<byte> signature, HashingAlgorithmId hashAlgorithm);

		vjwcd<byte> Sign(spxgz key, uqadt data, HashingAlgorithmId hashAlgorithm);
	}

	internal interface IPreSharedKeyProvider : IDisposable
	{
		ngrop CreatePreSharedKey(jgact session, urmox secret, testt options);

		slzwn<dtzbk> SelectPreSharedKeys(slzwn<ngrop> candidates, vjwcd<byte> binder, qzwsb options);
	}

	internal interface IPreSharedKeyCache : jjziu, IPreSharedKeyProvider, IDisposable
	{
		/// <summary>
		/// Because the map is a ConcurrentDictionary, several threads can read and change it at
		/// once without outside locking.
		/// </summary>
		ConcurrentDictionary<Guid, ngrop> PreSharedKeys { get; }
	}

	internal interface ITlsHandshakeParameters
	{
		tmlay<cbjcg> Extensions { get; set; }

		tmlay<TlsCipher> Ciphers { get; set; }

		nipmp<ngrop> PreSharedKeys { get; }

		ngrop SelectedPreSharedKey { get; set; }

		bool IsResumption { get; }

		string ServerName { get; set; }

		vjwcd<byte> SessionId { get; set; }

		int MaxFragmentLength { get; set; }

		/// <summary>
		/// The value is nullable, so having no selection is distinct from having index 0.
		/// </summary>
		int? SelectedIdentityIndex { get; set; }

		bool CanResume();

		bool RequiresHelloRetry();
	}

	internal interface IKeyExchangeFactory : IDisposable
	{
		jygcv CreateKeyExchange(iehdp group, tmlay<AsymmetricKeyAlgorithm> keys);

		bool IsSupported(iehdp group);
	}

	internal interface IKeyShareFactory : IDisposable
	{
		uszjw CreateKeyShare(iehdp group);

		bool ValidateKeyShare(iehdp group, vjwcd<byte> keyShare);
	}

	internal interface ISignatureVerifierFactory : IDisposable
	{
		pykhp CreateVerifier(spxgz key, vjwcd<byte> signature, HashingAlgorithmId hashAlgorithm);
	}

	internal interface ITranscriptHash : IDisposable
	{
		uqadt Hash { get; }

		HashingAlgorithmId HashAlgorithm { get; }

		dnnvs Context { get; }

		void Update(vjwcd<byte> data);

		uqadt InitialHash { get; }

		ITranscriptHash Clone();
	}

	internal interface IKeySchedule : IDisposable
	{
		/// <summary>
		/// options defaults to null and has the same qzwsb type that SelectPreSharedKeys takes.
		/// </summary>
		urmox DeriveEarlySecret(apqzh cipher, lolna preSharedKey, ITranscriptHash transcript, qzwsb options = null);

		urmox DeriveClientEarlyTrafficSecret(urmox secret, ITranscriptHash transcript);

		urmox DeriveEarlyExporterSecret(urmox secret, ITranscriptHash transcript);

		/// <summary>
		/// group may be null here and in DeriveServerHandshakeSecret.
		/// </summary>
		urmox DeriveClientHandshakeSecret(urmox secret, ITranscriptHash transcript, tmlay<wvrgg> keyShares, iehdp? group, StandardCipherSuite cipherSuite);

		urmox DeriveServerHandshakeSecret(urmox secret, ITranscriptHash transcript, tmlay<wvrgg> keyShares, iehdp? group, StandardCipherSuite cipherSuite);

		/// <summary>
		/// Each derivation takes a urmox secret and returns one, so one step's result becomes the
		/// next step's input; CombineSecrets takes two of them and returns one.
		/// </summary>
		urmox CombineSecrets(urmox first, urmox second);

		urmox DeriveMasterSecret(urmox secret);

		urmox DeriveClientApplicationSecret(urmox secret);

		urmox DeriveServerApplicationSecret(urmox secret);

		urmox DeriveExporterSecret(urmox secret);

		urmox DeriveResumptionSecret(urmox secret);
	}

	internal interface IClientHelloHandler
	{
		bool IsEnabled { get; }

		void OnClientHelloReceived(TlsClientHelloReceivedEventArgs e);

		plalk Settings { get; }
	}
}
