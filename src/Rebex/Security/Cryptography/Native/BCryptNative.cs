/*
 * Maps algorithm name strings to cached descriptors of asymmetric algorithms, and builds algorithm
 * instances and key factories from those descriptors. Find first checks the shared s_cache, then
 * routes by name prefix. Elliptic-curve names go through fixed switch tables, while RSA, DSA and
 * Diffie-Hellman names are parsed by BCryptKeyInfo and BCryptAsymmetricAlgorithmKeySize into a key
 * size and blob type ids. Each descriptor holds a factory delegate from BCryptAlgorithmFactories,
 * capability flags and a lazily created provider; Reset disposes those providers and replaces the
 * cache. BCryptAsymmetricKeyFactory wraps a found descriptor and asks it for a fresh algorithm
 * instance on each request.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Native
{
	/// <summary>
	/// Describes one asymmetric algorithm under one name: its key layout, what it can do, and how
	/// to create instances of it. Descriptors are shared through s_cache, so one descriptor and its
	/// provider serve every caller that asks for the same name.
	/// </summary>
	internal sealed class BCryptAsymmetricAlgorithm
	{
		/// <summary>
		/// Shared by all threads and keyed by name. It stays null until Initialize runs with
		/// CryptoHelper.dhlso set, and an entry may hold null for an elliptic curve found
		/// unavailable.
		/// </summary>
		private static ConcurrentDictionary<string, BCryptAsymmetricAlgorithm> s_cache;

		/// <summary>
		/// Invoked by CreateAlgorithm with this descriptor, so each call yields a new instance
		/// bound to it.
		/// </summary>
		private readonly Func<BCryptAsymmetricAlgorithm, wsqnd> _algorithmFactory;

		private readonly Lazy<bsbhm> _provider;

		private bool _canSign;

		private bool _canAgreeKey;

		private bool _canEncrypt;

		private orcbc _complexName;

		private BCryptKeyInfo _keyInfo;

		public BCryptAsymmetricAlgorithm(orcbc complexName, BCryptKeyInfo keyInfo, Func<BCryptAsymmetricAlgorithm, wsqnd> algFactory, avtis bCryptAlgorithmCapability)
		{
			if (complexName == null)
			{
				throw new ArgumentNullException("complexName");
			}
			if (keyInfo == null)
			{
				throw new ArgumentNullException("keyInfo");
			}
			if (algFactory == null)
			{
				throw new ArgumentNullException("algFactory");
			}
			// Zero means no capability flag is set, and a descriptor that can do nothing is
			// rejected.
			if (bCryptAlgorithmCapability == 0)
			{
				throw new ArgumentException("bCryptAlgorithmCapability");
			}
			ComplexName = complexName;
			KeyInfo = keyInfo;
			_algorithmFactory = algFactory;
			// Each flag is tested on its own, so RSA's combined sign and encrypt value sets two of
			// the three properties.
			CanSign = (bCryptAlgorithmCapability & avtis.aaekq) != 0;
			CanAgreeKey = (bCryptAlgorithmCapability & avtis.moypc) != 0;
			CanEncrypt = (bCryptAlgorithmCapability & avtis.uqiku) != 0;
			// ExecutionAndPublication lets only one thread run CreateProvider, so concurrent first
			// reads of Provider share one provider instead of each building its own.
			_provider = new Lazy<bsbhm>(CreateProvider, LazyThreadSafetyMode.ExecutionAndPublication);
		}

		public bool CanSign
		{
			get
			{
				return _canSign;
			}
			private set
			{
				_canSign = value;
			}
		}

		public bool CanAgreeKey
		{
			get
			{
				return _canAgreeKey;
			}
			set
			{
				_canAgreeKey = value;
			}
		}

		public bool CanEncrypt
		{
			get
			{
				return _canEncrypt;
			}
			set
			{
				_canEncrypt = value;
			}
		}

		/// <summary>
		/// The first access creates the provider from AlgorithmName. Later reads return that same
		/// object, even after Reset has disposed it.
		/// </summary>
		public bsbhm Provider => _provider.Value;

		public orcbc ComplexName
		{
			get
			{
				return _complexName;
			}
			private set
			{
				_complexName = value;
			}
		}

		public BCryptKeyInfo KeyInfo
		{
			get
			{
				return _keyInfo;
			}
			private set
			{
				_keyInfo = value;
			}
		}

		public wbllm AlgorithmName => ComplexName.rdaun;

		public AsymmetricKeyAlgorithmId AlgorithmId => ComplexName.kltmk;

		/// <summary>
		/// Runs once, before any static member is first used, so the cache exists whenever the
		/// platform check passes.
		/// </summary>
		static BCryptAsymmetricAlgorithm()
		{
			Initialize();
		}

		/// <summary>
		/// When CryptoHelper.dhlso holds, a repeat call disposes the current providers and starts
		/// an empty cache; otherwise s_cache is left as it is.
		/// </summary>
		public static void Initialize()
		{
			if (CryptoHelper.dhlso)
			{
				Reset();
			}
		}

		/// <summary>
		/// Returns null when the platform check fails, the name matches no known prefix, or the
		/// size or curve is not accepted. skipAvailabilityCheck only affects the brainpool,
		/// secp256k1 and curve25519 curves, whose candidates are then returned without being
		/// cached.
		/// </summary>
		public static BCryptAsymmetricAlgorithm Find(string complexName, bool skipAvailabilityCheck = false)
		{
			if (complexName == null)
			{
				throw new ArgumentNullException("complexName");
			}
			// Returning here keeps the code below from reading s_cache, which Initialize leaves
			// unset under this same condition.
			if (!CryptoHelper.dhlso)
			{
				return null;
			}
			// A stored null looks like a miss here, so the name is resolved again below.
			BCryptAsymmetricAlgorithm cached = FindCached(complexName);
			if (cached != null)
			{
				return cached;
			}
			// The elliptic-curve prefixes are case-sensitive and include the hyphen, while the
			// remaining prefixes ignore case. For example, "RSA2048" reaches GetRsa, but
			// "ECDSA-sha2-nistp256" matches no branch and returns null.
			if (complexName.StartsWith("ecdh-"))
			{
				return GetEcdh(complexName, skipAvailabilityCheck);
			}
			if (complexName.StartsWith("ecdsa-"))
			{
				return GetEcdsa(complexName, skipAvailabilityCheck);
			}
			if (complexName.StartsWith("dh", StringComparison.OrdinalIgnoreCase))
			{
				return GetDiffieHellman(complexName);
			}
			if (complexName.StartsWith("rsa", StringComparison.OrdinalIgnoreCase))
			{
				return GetRsa(complexName);
			}
			if (complexName.StartsWith("dsa", StringComparison.OrdinalIgnoreCase))
			{
				return GetDsa(complexName);
			}
			return null;
		}

		/// <summary>
		/// Throws when agliv reports true for the traits. Otherwise it resolves the name returned
		/// by hxejk through Find, with the availability check left on.
		/// </summary>
		public static BCryptAsymmetricAlgorithm FromTraits(dquso bCryptAlgorithmTraits)
		{
			if (bCryptAlgorithmTraits == null)
			{
				throw new ArgumentNullException("bCryptAlgorithmTraits");
			}
			if (bCryptAlgorithmTraits.agliv())
			{
				throw new ArgumentException("bCryptAlgorithmTraits");
			}
			if (!CryptoHelper.dhlso)
			{
				return null;
			}
			return Find(bCryptAlgorithmTraits.hxejk());
		}

		public wsqnd CreateAlgorithm()
		{
			return _algorithmFactory(this);
		}

		/// <summary>
		/// Null entries are skipped because GetEcdsa and GetEcdh store null for unavailable curves.
		/// Descriptors already handed out keep their now-disposed providers, since their Lazy
		/// values are not rebuilt.
		/// </summary>
		public static void Reset()
		{
			if (s_cache != null)
			{
				foreach (BCryptAsymmetricAlgorithm value in s_cache.Values)
				{
					value?.Provider.Dispose();
				}
			}
			s_cache = new ConcurrentDictionary<string, BCryptAsymmetricAlgorithm>();
		}

		public override string ToString()
		{
			return vsbil.qxubk("KeyInfo: {0}, BCryptAlgorithmName: {1}", KeyInfo, AlgorithmName);
		}

		/// <summary>
		/// RSA gets both sign and encrypt capability; Diffie-Hellman below gets key agreement only,
		/// and DSA gets signing only.
		/// </summary>
		private static BCryptAsymmetricAlgorithm CreateRsa(BCryptKeyInfo keyInfo)
		{
			return new BCryptAsymmetricAlgorithm(new orcbc("rsa", xgmua.hzfwk, wbllm.iegpp, AsymmetricKeyAlgorithmId.RSA), keyInfo, BCryptAlgorithmFactories.CreateRsa, avtis.aaekq | avtis.uqiku);
		}

		private static BCryptAsymmetricAlgorithm CreateDiffieHellman(BCryptKeyInfo keyInfo)
		{
			return new BCryptAsymmetricAlgorithm(new orcbc("dh", xgmua.opgbu, wbllm.sqmpm, AsymmetricKeyAlgorithmId.DiffieHellman), keyInfo, BCryptAlgorithmFactories.CreateDiffieHellman, avtis.moypc);
		}

		private static BCryptAsymmetricAlgorithm CreateDsa(BCryptKeyInfo keyInfo)
		{
			return new BCryptAsymmetricAlgorithm(new orcbc("dsa", xgmua.hzfwk, wbllm.vezwq, AsymmetricKeyAlgorithmId.DSA), keyInfo, BCryptAlgorithmFactories.CreateDsa, avtis.aaekq);
		}

		private static BCryptKeyInfo GetKeyInfo(string complexName)
		{
			return BCryptKeyInfo.FromName(complexName);
		}

		/// <summary>
		/// Returns null when the name does not parse to a valid key size. When threads race,
		/// GetOrAdd keeps the first descriptor stored, so every caller gets the same instance; the
		/// losing descriptor is dropped before its lazy provider is ever created.
		/// </summary>
		private static BCryptAsymmetricAlgorithm GetRsa(string complexName)
		{
			BCryptKeyInfo keyInfo = GetKeyInfo(complexName);
			if (keyInfo == null)
			{
				return null;
			}
			BCryptAsymmetricAlgorithm algorithm = CreateRsa(keyInfo);
			return s_cache.GetOrAdd(complexName, algorithm);
		}

		private static BCryptAsymmetricAlgorithm GetDsa(string complexName)
		{
			BCryptKeyInfo keyInfo = GetKeyInfo(complexName);
			if (keyInfo == null)
			{
				return null;
			}
			BCryptAsymmetricAlgorithm algorithm = CreateDsa(keyInfo);
			return s_cache.GetOrAdd(complexName, algorithm);
		}

		private static BCryptAsymmetricAlgorithm GetDiffieHellman(string complexName)
		{
			BCryptKeyInfo keyInfo = GetKeyInfo(complexName);
			if (keyInfo == null)
			{
				return null;
			}
			BCryptAsymmetricAlgorithm algorithm = CreateDiffieHellman(keyInfo);
			return s_cache.GetOrAdd(complexName, algorithm);
		}

		/// <summary>
		/// GetEcdsaName rejects unknown names first, so the switch below sees only the eight listed
		/// curves. The three NIST curves are accepted with no check, while the others depend on the
		/// platform checks.
		/// </summary>
		private static BCryptAsymmetricAlgorithm GetEcdsa(string complexName, bool skipAvailabilityCheck)
		{
			rhmoy<orcbc> lookup = GetEcdsaName(complexName);
			if (lookup.NoValue)
			{
				return null;
			}
			orcbc name = lookup.Value();
			BCryptAsymmetricAlgorithm algorithm = null;
			avtis capability = avtis.aaekq;
			switch (complexName)
			{
			case "ecdsa-sha2-nistp256":
				algorithm = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size256), BCryptAlgorithmFactories.CreateEcdsa, capability);
				break;
			case "ecdsa-sha2-nistp384":
				algorithm = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size384), BCryptAlgorithmFactories.CreateEcdsa, capability);
				break;
			case "ecdsa-sha2-nistp521":
				algorithm = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size521), BCryptAlgorithmFactories.CreateEcdsa, capability);
				break;
			case "ecdsa-sha2-brainpoolp256r1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size256), BCryptAlgorithmFactories.CreateEcdsa, capability);
				// With the check skipped, the candidate is returned directly and never enters
				// s_cache.
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				// An unavailable curve yields null, and GetOrAdd below still stores that null
				// under the name.
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdsa-sha2-brainpoolp384r1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size384), BCryptAlgorithmFactories.CreateEcdsa, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdsa-sha2-brainpoolp512r1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size512), BCryptAlgorithmFactories.CreateEcdsa, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdsa-sha2-secp256k1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size256), BCryptAlgorithmFactories.CreateEcdsa, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdsa-sha2-curve25519":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size255), BCryptAlgorithmFactories.CreateEcdsa, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsCurve25519Available() ? candidate : null);
				break;
			}
			}
			// GetOrAdd returns any value already stored, so a stored null comes back on later
			// calls for this name until Reset clears the cache.
			return s_cache.GetOrAdd(complexName, algorithm);
		}

		/// <summary>
		/// Follows GetEcdsa for key agreement, with the same curve checks and caching but the ECDH
		/// factory and the key-agreement flag. Here secp256k1 also goes through
		/// IsNamedCurveAvailable.
		/// </summary>
		private static BCryptAsymmetricAlgorithm GetEcdh(string complexName, bool skipAvailabilityCheck)
		{
			rhmoy<orcbc> lookup = GetEcdhName(complexName);
			if (lookup.NoValue)
			{
				return null;
			}
			orcbc name = lookup.Value();
			BCryptAsymmetricAlgorithm algorithm = null;
			avtis capability = avtis.moypc;
			switch (complexName)
			{
			case "ecdh-sha2-nistp256":
				algorithm = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size256), BCryptAlgorithmFactories.CreateEcdh, capability);
				break;
			case "ecdh-sha2-nistp384":
				algorithm = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size384), BCryptAlgorithmFactories.CreateEcdh, capability);
				break;
			case "ecdh-sha2-nistp521":
				algorithm = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size521), BCryptAlgorithmFactories.CreateEcdh, capability);
				break;
			case "ecdh-sha2-brainpoolp256r1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size256), BCryptAlgorithmFactories.CreateEcdh, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdh-sha2-brainpoolp384r1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size384), BCryptAlgorithmFactories.CreateEcdh, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdh-sha2-brainpoolp512r1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size512), BCryptAlgorithmFactories.CreateEcdh, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdh-sha2-secp256k1":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size256), BCryptAlgorithmFactories.CreateEcdh, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsNamedCurveAvailable() ? candidate : null);
				break;
			}
			case "ecdh-sha2-curve25519":
			{
				BCryptAsymmetricAlgorithm candidate = new BCryptAsymmetricAlgorithm(name, BCryptKeyInfo.ForEllipticCurve(name, BCryptAsymmetricAlgorithmKeySize.Size255), BCryptAlgorithmFactories.CreateEcdh, capability);
				if (skipAvailabilityCheck)
				{
					return candidate;
				}
				algorithm = (IsCurve25519Available() ? candidate : null);
				break;
			}
			}
			return s_cache.GetOrAdd(complexName, algorithm);
		}

		/// <summary>
		/// Returns null both for a missing key and for a stored null.
		/// </summary>
		private static BCryptAsymmetricAlgorithm FindCached(string complexName)
		{
			s_cache.TryGetValue(complexName, out var value);
			return value;
		}

		/// <summary>
		/// Any other name returns tlfzp, which callers test through NoValue.
		/// </summary>
		private static rhmoy<orcbc> GetEcdsaName(string complexName)
		{
			switch (complexName)
			{
			case "ecdsa-sha2-nistp256":
				return new orcbc("ecdsa-sha2-nistp256", xgmua.jmzct, wbllm.xoyzy, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-nistp384":
				return new orcbc("ecdsa-sha2-nistp384", xgmua.jmzct, wbllm.hhvjl, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-nistp521":
				return new orcbc("ecdsa-sha2-nistp521", xgmua.jmzct, wbllm.bfnou, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-brainpoolp256r1":
				return new orcbc("ecdsa-sha2-brainpoolp256r1", xgmua.oromj, wbllm.sqwuc, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-brainpoolp384r1":
				return new orcbc("ecdsa-sha2-brainpoolp384r1", xgmua.oromj, wbllm.iibzr, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-brainpoolp512r1":
				return new orcbc("ecdsa-sha2-brainpoolp512r1", xgmua.oromj, wbllm.upwtj, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-secp256k1":
				return new orcbc("ecdsa-sha2-secp256k1", xgmua.oromj, wbllm.mqmgl, AsymmetricKeyAlgorithmId.ECDsa);
			case "ecdsa-sha2-curve25519":
				return new orcbc("ecdsa-sha2-curve25519", xgmua.oromj, wbllm.fcdyi, AsymmetricKeyAlgorithmId.ECDsa);
			default:
				return rhmoy<orcbc>.tlfzp;
			}
		}

		private static rhmoy<orcbc> GetEcdhName(string complexName)
		{
			switch (complexName)
			{
			case "ecdh-sha2-nistp256":
				return new orcbc("ecdh-sha2-nistp256", xgmua.opgbu, wbllm.unxga, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-nistp384":
				return new orcbc("ecdh-sha2-nistp384", xgmua.opgbu, wbllm.ktksp, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-nistp521":
				return new orcbc("ecdh-sha2-nistp521", xgmua.opgbu, wbllm.npvge, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-brainpoolp256r1":
				return new orcbc("ecdh-sha2-brainpoolp256r1", xgmua.vxbfz, wbllm.gpcon, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-brainpoolp384r1":
				return new orcbc("ecdh-sha2-brainpoolp384r1", xgmua.vxbfz, wbllm.igtgt, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-brainpoolp512r1":
				return new orcbc("ecdh-sha2-brainpoolp512r1", xgmua.vxbfz, wbllm.iakvd, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-curve25519":
				return new orcbc("ecdh-sha2-curve25519", xgmua.vxbfz, wbllm.vagpc, AsymmetricKeyAlgorithmId.ECDH);
			case "ecdh-sha2-secp256k1":
				return new orcbc("ecdh-sha2-secp256k1", xgmua.vxbfz, wbllm.svbbf, AsymmetricKeyAlgorithmId.ECDH);
			default:
				return rhmoy<orcbc>.tlfzp;
			}
		}

		/// <summary>
		/// FIPS-only mode rules out these curves before the platform is asked.
		/// </summary>
		private static bool IsNamedCurveAvailable()
		{
			if (CryptoHelper.UseFipsAlgorithmsOnly)
			{
				return false;
			}
			return uvqsu.jxzep();
		}

		private static bool IsCurve25519Available()
		{
			if (CryptoHelper.UseFipsAlgorithmsOnly)
			{
				return false;
			}
			return uvqsu.yxdtx();
		}

		/// <summary>
		/// Called only through the Lazy, so it runs at most once per descriptor.
		/// </summary>
		private bsbhm CreateProvider()
		{
			return new bsbhm(AlgorithmName);
		}
	}
	/// <summary>
	/// Supplied as delegates to the BCryptAsymmetricAlgorithm constructor. Each one wraps the
	/// descriptor in a new instance of one concrete algorithm class.
	/// </summary>
	internal static class BCryptAlgorithmFactories
	{
		public static wsqnd CreateEcdh(BCryptAsymmetricAlgorithm algorithm)
		{
			return new oiwur(algorithm);
		}

		public static wsqnd CreateEcdsa(BCryptAsymmetricAlgorithm algorithm)
		{
			return new ldxtx(algorithm);
		}

		public static wsqnd CreateDsa(BCryptAsymmetricAlgorithm algorithm)
		{
			return new nejoh(algorithm);
		}

		public static wsqnd CreateRsa(BCryptAsymmetricAlgorithm algorithm)
		{
			return new pyqhj(algorithm);
		}

		public static wsqnd CreateDiffieHellman(BCryptAsymmetricAlgorithm algorithm)
		{
			return new dmzgr(algorithm);
		}
	}
	/// <summary>
	/// Holds a descriptor's key size, the blob type ids used to export and import keys, and its
	/// algorithm parameters.
	/// </summary>
	internal class BCryptKeyInfo
	{
		private string _importPrivateKeyBlobId;

		private string _importPublicKeyBlobId;

		[twiit]
		private BCryptAsymmetricAlgorithmKeySize _keySize;

		private string _exportPublicKeyBlobId;

		private string _exportPrivateKeyBlobId;

		private pfxqi _parameters;

		public BCryptAsymmetricAlgorithmKeySize KeySize => _keySize;

		public string ExportPublicKeyBlobId
		{
			get
			{
				return _exportPublicKeyBlobId;
			}
			private set
			{
				_exportPublicKeyBlobId = value;
			}
		}

		public string ExportPrivateKeyBlobId
		{
			get
			{
				return _exportPrivateKeyBlobId;
			}
			private set
			{
				_exportPrivateKeyBlobId = value;
			}
		}

		/// <summary>
		/// Falls back to the export id when no separate import id was set. Only ForRsa sets one, so
		/// RSA imports private keys as RSAPRIVATEBLOB but exports them as RSAFULLPRIVATEBLOB.
		/// </summary>
		public string ImportPrivateKeyBlobId
		{
			get
			{
				return _importPrivateKeyBlobId ?? ExportPrivateKeyBlobId;
			}
			private set
			{
				_importPrivateKeyBlobId = value;
			}
		}

		public string ImportPublicKeyBlobId
		{
			get
			{
				return _importPublicKeyBlobId ?? ExportPublicKeyBlobId;
			}
			private set
			{
				_importPublicKeyBlobId = value;
			}
		}

		public pfxqi Parameters
		{
			get
			{
				return _parameters;
			}
			private set
			{
				_parameters = value;
			}
		}

		public bool HasParameters => Parameters != null;

		private BCryptKeyInfo(BCryptAsymmetricAlgorithmKeySize keySize, string privateKeyBlobId, string publicKeyBlobId, pfxqi parameters)
		{
			_keySize = keySize;
			// Null ids become empty strings, so the export getters never return null and the
			// import fallback never yields null.
			ExportPublicKeyBlobId = publicKeyBlobId ?? string.Empty;
			ExportPrivateKeyBlobId = privateKeyBlobId ?? string.Empty;
			Parameters = parameters;
		}

		public override string ToString()
		{
			return vsbil.uowke("KeySize: {0}, ExportBCryptPublicKeyBlobId: {1}, ExportBCryptPrivateKeyBlobId: {2}, ImportBCryptPrivateKeyBlobId: {3}, ImportBCryptPublicKeyBlobId: {4}", KeySize, ExportPublicKeyBlobId, ExportPrivateKeyBlobId, ImportPrivateKeyBlobId, ImportPublicKeyBlobId);
		}

		/// <summary>
		/// The curve parameters are built from the name and size, while the blob type ids are the
		/// same for every curve.
		/// </summary>
		public static BCryptKeyInfo ForEllipticCurve(orcbc complexName, BCryptAsymmetricAlgorithmKeySize keySize)
		{
			return Create("ECCPRIVATEBLOB", "ECCPUBLICBLOB", keySize, new rqguu(complexName, keySize));
		}

		public static BCryptKeyInfo ForDiffieHellman(orcbc complexName, BCryptAsymmetricAlgorithmKeySize keySize)
		{
			return Create("DHPRIVATEBLOB", "DHPUBLICBLOB", keySize, fpfin.ggupc);
		}

		public static BCryptKeyInfo ForRsa(BCryptAsymmetricAlgorithmKeySize keySize)
		{
			return CreateWithImportIds("RSAFULLPRIVATEBLOB", "RSAPUBLICBLOB", "RSAPRIVATEBLOB", "RSAPUBLICBLOB", keySize, fpfin.qambg);
		}

		public static BCryptKeyInfo ForDsa(BCryptAsymmetricAlgorithmKeySize keySize)
		{
			// Sizes up to 1024 bits pick one parameter set and larger sizes pick the other.
			// IsValidDsaSize caps sizes parsed from names at 1024, so FromDsaName always gets the
			// first set.
			pfxqi parameters = ((keySize <= BCryptAsymmetricAlgorithmKeySize.Size1024) ? fpfin.auyma : fpfin.geqqe);
			return Create("DSAPRIVATEBLOB", "DSAPUBLICBLOB", keySize, parameters);
		}

		/// <summary>
		/// The lwzvk tests choose the key family. A name that fits no family, or whose size fails
		/// validation, gives null, which then makes GetRsa, GetDsa and GetDiffieHellman return
		/// null.
		/// </summary>
		public static BCryptKeyInfo FromName(string complexName)
		{
			if (lwzvk.uvlqj(complexName))
			{
				return FromDiffieHellmanName(complexName);
			}
			if (lwzvk.jjroy(complexName))
			{
				return FromRsaName(complexName);
			}
			if (lwzvk.ocoib(complexName))
			{
				return FromDsaName(complexName);
			}
			return null;
		}

		private static BCryptKeyInfo FromRsaName(string complexName)
		{
			BCryptAsymmetricAlgorithmKeySize? keySize = BCryptAsymmetricAlgorithmKeySize.FromName(complexName);
			if (!keySize.HasValue)
			{
				return null;
			}
			return ForRsa(keySize.Value);
		}

		private static BCryptKeyInfo FromDiffieHellmanName(string complexName)
		{
			BCryptAsymmetricAlgorithmKeySize? keySize = BCryptAsymmetricAlgorithmKeySize.FromName(complexName);
			if (!keySize.HasValue)
			{
				return null;
			}
			return CreateDiffieHellman(keySize.Value);
		}

		private static BCryptKeyInfo CreateDiffieHellman(BCryptAsymmetricAlgorithmKeySize keySize)
		{
			return Create("DHPRIVATEBLOB", "DHPUBLICBLOB", keySize, fpfin.ggupc);
		}

		private static BCryptKeyInfo FromDsaName(string complexName)
		{
			BCryptAsymmetricAlgorithmKeySize? keySize = BCryptAsymmetricAlgorithmKeySize.FromName(complexName);
			if (!keySize.HasValue)
			{
				return null;
			}
			return ForDsa(keySize.Value);
		}

		private static BCryptKeyInfo Create(string privateKeyBlobId, string publicKeyBlobId, BCryptAsymmetricAlgorithmKeySize keySize, pfxqi parameters)
		{
			return new BCryptKeyInfo(keySize, privateKeyBlobId, publicKeyBlobId, parameters);
		}

		private static BCryptKeyInfo CreateWithImportIds(string exportPrivateKeyBlobId, string exportPublicKeyBlobId, string importPrivateKeyBlobId, string importPublicKeyBlobId, BCryptAsymmetricAlgorithmKeySize keySize, pfxqi parameters)
		{
			return new BCryptKeyInfo(keySize, exportPrivateKeyBlobId, exportPublicKeyBlobId, parameters)
			{
				ImportPrivateKeyBlobId = importPrivateKeyBlobId,
				ImportPublicKeyBlobId = importPublicKeyBlobId
			};
		}
	}
	/// <summary>
	/// A key length held as bits plus the matching whole-byte count. Equality, hashing and ordering
	/// all use the bit count alone.
	/// </summary>
	internal struct BCryptAsymmetricAlgorithmKeySize : IComparable<BCryptAsymmetricAlgorithmKeySize>, IComparable, IEquatable<BCryptAsymmetricAlgorithmKeySize>
	{
		public const int Bits255 = 255;

		public const int Bits256 = 256;

		public const int Bits384 = 384;

		public const int Bits512 = 512;

		public const int Bits521 = 521;

		public const int Bits1024 = 1024;

		public const int Bits2048 = 2048;

		public const int Bits3072 = 3072;

		public const int Bits4096 = 4096;

		public const int Bits8192 = 8192;

		public const int Bits16384 = 16384;

		private const int ByteRoundingAddend = 7;

		private const int BitsToBytesShift = 3;

		private const string TypeMismatchMessage = "Object must be of type BCryptAsymmetricAlgorithmKeySize.";

		private int _sizeInBits;

		private int _sizeInBytes;

		public int SizeInBits
		{
			get
			{
				return _sizeInBits;
			}
			private set
			{
				_sizeInBits = value;
			}
		}

		public int SizeInBytes
		{
			get
			{
				return _sizeInBytes;
			}
			private set
			{
				_sizeInBytes = value;
			}
		}

		/// <summary>
		/// Each named size builds a fresh value; because the struct compares by bits, any two reads
		/// of the same size compare equal.
		/// </summary>
		public static BCryptAsymmetricAlgorithmKeySize Size256 => new BCryptAsymmetricAlgorithmKeySize(256);

		public static BCryptAsymmetricAlgorithmKeySize Size384 => new BCryptAsymmetricAlgorithmKeySize(384);

		public static BCryptAsymmetricAlgorithmKeySize Size512 => new BCryptAsymmetricAlgorithmKeySize(512);

		public static BCryptAsymmetricAlgorithmKeySize Size521 => new BCryptAsymmetricAlgorithmKeySize(521);

		public static BCryptAsymmetricAlgorithmKeySize Size1024 => new BCryptAsymmetricAlgorithmKeySize(1024);

		public static BCryptAsymmetricAlgorithmKeySize Size2048 => new BCryptAsymmetricAlgorithmKeySize(2048);

		public static BCryptAsymmetricAlgorithmKeySize Size4096 => new BCryptAsymmetricAlgorithmKeySize(4096);

		public static BCryptAsymmetricAlgorithmKeySize Size8192 => new BCryptAsymmetricAlgorithmKeySize(8192);

		public static BCryptAsymmetricAlgorithmKeySize Size16384 => new BCryptAsymmetricAlgorithmKeySize(16384);

		public static BCryptAsymmetricAlgorithmKeySize Size255 => new BCryptAsymmetricAlgorithmKeySize(255);

		public static BCryptAsymmetricAlgorithmKeySize Size3072 => new BCryptAsymmetricAlgorithmKeySize(3072);

		public BCryptAsymmetricAlgorithmKeySize(int sizeInBits)
		{
			// Assigning default first lets the constructor call the property setters, which a
			// struct constructor may do only once every field is assigned.
			this = default(BCryptAsymmetricAlgorithmKeySize);
			// Zero is accepted; only negative sizes throw.
			if (sizeInBits < 0)
			{
				throw new ArgumentOutOfRangeException("sizeInBits");
			}
			SizeInBits = sizeInBits;
			// Rounds up to whole bytes: 521 bits gives (521 + 7) >> 3 = 66 bytes, while 255 and
			// 256 bits both give 32.
			SizeInBytes = sizeInBits + 7 >> 3;
		}

		/// <summary>
		/// Uses the same lwzvk family tests as BCryptKeyInfo.FromName, then strips the family
		/// prefix and checks the number against that family's size rules.
		/// </summary>
		public static BCryptAsymmetricAlgorithmKeySize? FromName(string complexName)
		{
			if (lwzvk.uvlqj(complexName))
			{
				return ParseDiffieHellman(complexName);
			}
			if (lwzvk.jjroy(complexName))
			{
				return ParseRsa(complexName);
			}
			if (lwzvk.ocoib(complexName))
			{
				return ParseDsa(complexName);
			}
			return null;
		}

		public int CompareTo(BCryptAsymmetricAlgorithmKeySize other)
		{
			return SizeInBits.CompareTo(other.SizeInBits);
		}

		/// <summary>
		/// Null sorts before any key size, and an object of any other type throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			if (!(obj is BCryptAsymmetricAlgorithmKeySize))
			{
				throw new ArgumentException("Object must be of type BCryptAsymmetricAlgorithmKeySize.");
			}
			return CompareTo((BCryptAsymmetricAlgorithmKeySize)obj);
		}

		/// <summary>
		/// Comparer.Default uses the IComparable&lt;T&gt; implementation here, so these operators
		/// compare bit counts.
		/// </summary>
		public static bool operator <(BCryptAsymmetricAlgorithmKeySize left, BCryptAsymmetricAlgorithmKeySize right)
		{
			return Comparer<BCryptAsymmetricAlgorithmKeySize>.Default.Compare(left, right) < 0;
		}

		public static bool operator >(BCryptAsymmetricAlgorithmKeySize left, BCryptAsymmetricAlgorithmKeySize right)
		{
			return Comparer<BCryptAsymmetricAlgorithmKeySize>.Default.Compare(left, right) > 0;
		}

		public static bool operator <=(BCryptAsymmetricAlgorithmKeySize left, BCryptAsymmetricAlgorithmKeySize right)
		{
			return Comparer<BCryptAsymmetricAlgorithmKeySize>.Default.Compare(left, right) <= 0;
		}

		public static bool operator >=(BCryptAsymmetricAlgorithmKeySize left, BCryptAsymmetricAlgorithmKeySize right)
		{
			return Comparer<BCryptAsymmetricAlgorithmKeySize>.Default.Compare(left, right) >= 0;
		}

		public bool Equals(BCryptAsymmetricAlgorithmKeySize other)
		{
			return SizeInBits == other.SizeInBits;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (!(obj is BCryptAsymmetricAlgorithmKeySize))
			{
				return false;
			}
			return Equals((BCryptAsymmetricAlgorithmKeySize)obj);
		}

		public override int GetHashCode()
		{
			return SizeInBits;
		}

		public static bool operator ==(BCryptAsymmetricAlgorithmKeySize left, BCryptAsymmetricAlgorithmKeySize right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(BCryptAsymmetricAlgorithmKeySize left, BCryptAsymmetricAlgorithmKeySize right)
		{
			return !left.Equals(right);
		}

		public override string ToString()
		{
			return vsbil.qxubk("Key Size: SizeInBits: {0}, SizeInBytes: {1}", SizeInBits, SizeInBytes);
		}

		/// <summary>
		/// For example, "rsa2048" strips to "2048", parses to 2048, and passes both the 512 to
		/// 16384 range and the multiple-of-64 test, giving 2048 bits or 256 bytes. "rsa2000" fails
		/// because 2000 mod 64 is 16.
		/// </summary>
		private static BCryptAsymmetricAlgorithmKeySize? ParseRsa(string complexName)
		{
			int? num = ParseBits(StripPrefix(complexName, "rsa"));
			if (!num.HasValue)
			{
				return null;
			}
			int bits = num.Value;
			if (!IsValidRsaSize(bits))
			{
				return null;
			}
			return new BCryptAsymmetricAlgorithmKeySize(bits);
		}

		private static BCryptAsymmetricAlgorithmKeySize? ParseDsa(string complexName)
		{
			int? num = ParseBits(StripPrefix(complexName, "dsa"));
			if (!num.HasValue)
			{
				return null;
			}
			int bits = num.Value;
			if (!IsValidDsaSize(bits))
			{
				return null;
			}
			return new BCryptAsymmetricAlgorithmKeySize(bits);
		}

		private static BCryptAsymmetricAlgorithmKeySize? ParseDiffieHellman(string complexName)
		{
			int? num = ParseBits(StripPrefix(complexName, "dh"));
			if (!num.HasValue)
			{
				return null;
			}
			int bits = num.Value;
			if (!IsValidDiffieHellmanSize(bits))
			{
				return null;
			}
			return new BCryptAsymmetricAlgorithmKeySize(bits);
		}

		/// <summary>
		/// Drops as many leading characters as the prefix has without comparing them, so it relies
		/// on the caller's family test having matched the prefix.
		/// </summary>
		private static string StripPrefix(string complexName, string prefix)
		{
			return complexName.Substring(prefix.Length);
		}

		/// <summary>
		/// Zero counts as no value, so callers get null rather than a zero size.
		/// </summary>
		private static int? ParseBits(string text)
		{
			vsbil.cguei(text, out var bits);
			if (bits == 0)
			{
				return null;
			}
			return bits;
		}

		/// <summary>
		/// DSA accepts 512 to 1024 bits in steps of 64; for example, 768 passes and 1088 fails the
		/// range.
		/// </summary>
		private static bool IsValidDsaSize(int bits)
		{
			return IsInRange(bits, 512, 1024) && IsMultipleOf64(bits);
		}

		private static bool IsValidRsaSize(int bits)
		{
			return IsInRange(bits, 512, 16384) && IsMultipleOf64(bits);
		}

		/// <summary>
		/// Diffie-Hellman accepts 512 to 4096 bits in steps of 64; unlike the other two checks,
		/// this one is public.
		/// </summary>
		public static bool IsValidDiffieHellmanSize(int bits)
		{
			return IsInRange(bits, 512, 4096) && IsMultipleOf64(bits);
		}

		private static bool IsInRange(int value, int min, int max)
		{
			if (value >= min)
			{
				return value <= max;
			}
			return false;
		}

		/// <summary>
		/// Masking the low six bits gives the value mod 64 for the non-negative values that reach
		/// here after the range check.
		/// </summary>
		private static bool IsMultipleOf64(int value)
		{
			return (value & 0x3F) == 0;
		}
	}
	/// <summary>
	/// Adapts a found descriptor to pdxpu. Each method asks the descriptor's factory for a new
	/// algorithm instance, prepares it and returns it.
	/// </summary>
	internal class BCryptAsymmetricKeyFactory : pdxpu
	{
		private readonly BCryptAsymmetricAlgorithm _algorithm;

		private BCryptAsymmetricKeyFactory(BCryptAsymmetricAlgorithm algorithm)
		{
			_algorithm = algorithm;
		}

		/// <summary>
		/// Returns null when yctjd gives zkowa.fnszs for the name or when Find resolves nothing, so
		/// callers must handle null.
		/// </summary>
		public static pdxpu Create(string complexName)
		{
			if (wsqnd.yctjd(complexName) == wsqnd.zkowa.fnszs)
			{
				return null;
			}
			BCryptAsymmetricAlgorithm algorithm = BCryptAsymmetricAlgorithm.Find(complexName);
			if (algorithm != null)
			{
				return new BCryptAsymmetricKeyFactory(algorithm);
			}
			return null;
		}

		/// <summary>
		/// Loads the private key info into a new instance through mliqk. Instances are never shared
		/// between calls, while the descriptor and its provider are.
		/// </summary>
		sippy pdxpu.kstdc(PrivateKeyInfo p0)
		{
			wsqnd instance = _algorithm.CreateAlgorithm();
			instance.mliqk(p0);
			return instance;
		}

		/// <summary>
		/// Same pattern as the private-key path, but the public key info is loaded through sfnum.
		/// </summary>
		sippy pdxpu.iycja(PublicKeyInfo p0)
		{
			wsqnd instance = _algorithm.CreateAlgorithm();
			instance.sfnum(p0);
			return instance;
		}

		/// <summary>
		/// Calls bogqm on a fresh instance, with no input key.
		/// </summary>
		sippy pdxpu.faxgz()
		{
			wsqnd instance = _algorithm.CreateAlgorithm();
			instance.bogqm();
			return instance;
		}
	}
}
