/*
 * Binds private keys to certificates and builds and validates certificate chains. Two shared
 * instances exist, one defaulting to local-machine storage and one not. The public BuildChain
 * wraps any extra certificates in a temporary store, or else uses the certificate's own store,
 * then delegates to the internal overload. Chains are built with the default chain engine, and a
 * second build is tried when no root is found. Validate and BuildChain raise notification hooks
 * around their work.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Internal
{
	internal sealed class SystemCertificateEngine : CertificateEngine
	{
		readonly bool _forceLocalMachineStore;
		/// <summary>
		/// Both instances are created once at type initialisation. Their only state is the
		/// read-only flag, so callers share them.
		/// </summary>
		static readonly CertificateEngine _defaultEngine = new SystemCertificateEngine(false);
		static readonly CertificateEngine _localMachineEngine = new SystemCertificateEngine(true);

		public static CertificateEngine GetDefault()
		{
			return _defaultEngine;
		}

		public static CertificateEngine GetLocalMachine()
		{
			return _localMachineEngine;
		}

		SystemCertificateEngine(bool forceLocalMachineStore)
		{
			_forceLocalMachineStore = forceLocalMachineStore;
		}

		/// <inheritdoc />
		public override void Bind(Certificate certificate, PrivateKeyInfo privateKey, CertificateKeyParameters parameters)
		{
			// The local-machine engine starts with true. Parameters can only turn it on: an engine
			// value of false and a parameter of true give true.
			var preferPersistent = _forceLocalMachineStore;
			var preferLegacy = false;
			var useBackcompatRetval = false;
			if (parameters != null)
			{
				preferPersistent |= parameters.ForceLocalMachineStore;
				preferLegacy = parameters.PreferLegacyKeyStore;
				useBackcompatRetval = parameters.BackcompatRermanentBindDocumentedReturnValue;
			}

			// The system store is tried first, then RuntimeCsp2. A platform offering neither gets
			// a CryptographicException.
			if (SystemStoreFeatures.SystemCertificateStore)
				CertificateUtils.BindPersistentKey(certificate, privateKey, preferPersistent, preferLegacy, useBackcompatRetval);

			else if (FeatureSet.RuntimeCsp2)
				RuntimeCsp2.Bind(privateKey, certificate.TagCertificateToSha1(), preferPersistent);

			else
				throw new CryptographicException("Permanent bind is not supported on this platform.");
		}

		/// <inheritdoc />
		public override CertificateChain BuildChain(Certificate certificate, IEnumerable<Certificate> extraStore)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			// A store is created only for explicit extra certificates. It is owned here and
			// disposed in the finally block even if building throws. The certificate's own store
			// is not disposed.
			var store = extraStore != null ? new CertificateStore(extraStore) : null;
			try
			{
				return BuildChain(certificate, store ?? certificate.GetCertificateStore());
			}
			finally
			{
				if (store != null)
					store.Dispose();
			}
		}

		internal override CertificateChain BuildChain(Certificate certificate, CertificateStore certStore)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			// Runs before any chain is built, so a failure here stops the build.
			EnsureOperational(certificate);

			var chain = CertificateChain.BuildFrom(certificate, certStore, CertificateChain.GetDefaultEngine());

			// Retried only when the first chain has no root. The longer chain wins: a
			// 1-certificate chain is replaced by a 3-certificate one, while equal lengths keep the
			// first.
			if (FeatureSet.BuildChainModernApis && chain.RootCertificate == null)
			{
				var userScopeChain = CertificateChain.BuildFrom(certificate, certStore, CertificateChainEngine.CurrentUser);
				if (userScopeChain.Count > chain.Count)
					chain = userScopeChain;
			}

			// The hook receives the chain that is finally returned, not a discarded attempt.
			OnChainBuilt(certificate, chain);

			return chain;
		}

		/// <inheritdoc />
		public override ValidationResult Validate(CertificateChain chain, CertificateValidationParameters parameters)
		{
			if (chain == null)
				throw new ArgumentNullException("chain");

			// Null parameters behave like ValidationOptions.None with no server name.
			ValidationOptions options;
			string serverName;
			if (parameters != null)
			{
				options = parameters.Options;
				serverName = parameters.ServerName;
			}
			else
			{
				options = ValidationOptions.None;
				serverName = null;
			}

			// The hooks bracket the actual validation, and the validated hook sees its result.
			OnChainValidating(chain);

			var result = chain.Validate(serverName, options, CertificateChain.GetDefaultEngine());

			OnChainValidated(chain, result);

			return result;
		}
	}
}
