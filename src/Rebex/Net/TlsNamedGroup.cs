using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// Represents a TLS 1.3 named group (elliptic curve).
	/// </summary>
	public sealed class TlsNamedGroup : IEquatable<TlsNamedGroup>
	{
		/// <summary>
		/// These shared instances use the default key-share setting of true and are the ones whose
		/// availability yqksi and bwewo track.
		/// </summary>
		private static readonly TlsNamedGroup _secp256r1 = new TlsNamedGroup("secp256r1", NamedGroup.secp256r1);
		private static readonly TlsNamedGroup _secp384r1 = new TlsNamedGroup("secp384r1", NamedGroup.secp384r1);
		private static readonly TlsNamedGroup _secp521r1 = new TlsNamedGroup("secp521r1", NamedGroup.secp521r1);
		private static readonly TlsNamedGroup _x25519 = new TlsNamedGroup("x25519", NamedGroup.x25519);
		private static readonly TlsNamedGroup _x448 = new TlsNamedGroup("x448", NamedGroup.x448);
		private static readonly TlsNamedGroup _ffdhe2048 = new TlsNamedGroup("ffdhe2048", NamedGroup.ffdhe2048);
		private static readonly TlsNamedGroup _ffdhe3072 = new TlsNamedGroup("ffdhe3072", NamedGroup.ffdhe3072);
		private static readonly TlsNamedGroup _ffdhe4096 = new TlsNamedGroup("ffdhe4096", NamedGroup.ffdhe4096);
		private static readonly TlsNamedGroup _ffdhe6144 = new TlsNamedGroup("ffdhe6144", NamedGroup.ffdhe6144);
		private static readonly TlsNamedGroup _ffdhe8192 = new TlsNamedGroup("ffdhe8192", NamedGroup.ffdhe8192);
		private bool? _isAvailable;
		private string _name;
		private bool _generateKeyShareInClientHello;
		private NamedGroup _id;

		/// <summary>
		/// Only the four elliptic-curve groups are consulted; finite-field groups alone do not make
		/// this return true. Each call may trigger the first, cached availability check of these
		/// groups.
		/// </summary>
		internal static bool koimn()
		{
			return _x25519.IsAvailable || _secp256r1.IsAvailable || _secp384r1.IsAvailable || _secp521r1.IsAvailable;
		}

		/// <summary>
		/// Gets a value indicating whether the named group is available, i.e. whether it can be used to negotiate a TLS 1.3 connection.
		/// </summary>
		/// <value>Value indicating whether the named group is available.</value>
		public bool IsAvailable
		{
			get
			{
				// The result is computed once per instance and cached; later changes in system
				// support are seen only through RefreshStatus.
				if (_isAvailable.HasValue)
					return _isAvailable.Value;

				_isAvailable = CheckAvailability();
				return _isAvailable.Value;
			}
		}
		/// <summary>
		/// Gets the name of the group.
		/// </summary>
		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}
		/// <summary>
		/// Gets a value indicating whether a key is also to be generated and passed to the server in the KeyShare extension of ClientHello.
		/// </summary>
		public bool GenerateKeyShareInClientHello
		{
			get { return _generateKeyShareInClientHello; }
			private set { _generateKeyShareInClientHello = value; }
		}
		internal NamedGroup Value
		{
			get { return _id; }
			private set { _id = value; }
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TlsNamedGroup"/> for the specified name.
		/// </summary>
		/// <param name="name">Name of the named group to use.</param>
		/// <param name="generateKeyShareInClientHello">
		///   Whether a key is to be generated and added to the KeyShare extension of ClientHello.
		/// </param>
		public TlsNamedGroup(string name, bool generateKeyShareInClientHello = true)
			: this(name, TlsNamedGroupHelper.GetNamedGroupId(name), generateKeyShareInClientHello)
		{
		}

		internal TlsNamedGroup(string name, NamedGroup valueId, bool generateKeyShareInClientHello = true)
		{
			// The public constructor resolves the name to an id first, so an unknown name arrives
			// here as none and is rejected.
			if (valueId == NamedGroup.none)
				throw new ArgumentException("name");

			Name = name;
			Value = valueId;
			GenerateKeyShareInClientHello = generateKeyShareInClientHello;
			// Left unset so the availability probe is deferred until IsAvailable is first read.
			_isAvailable = null;
		}

		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(TlsNamedGroup other)
		{
			if (other is null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// Equality ignores the id and compares the name case-insensitively together with the
			// key-share flag, so "X25519" and "x25519" are equal, while the same group with and
			// without a ClientHello key share are not.
			return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) && (GenerateKeyShareInClientHello == other.GenerateKeyShareInClientHello);
		}
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (obj.GetType() != GetType())
				return false;

			return Equals((TlsNamedGroup)obj);
		}
		/// <returns>
		/// A hash code for the current object.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override int GetHashCode()
		{
			unchecked
			{
				// Must stay consistent with Equals: the name is hashed with the same
				// case-insensitive comparer so equal instances get equal hashes. unchecked lets
				// the multiply by 397 wrap instead of throwing on overflow.
				return (StringComparer.OrdinalIgnoreCase.GetHashCode(Name) * 397) ^ (GenerateKeyShareInClientHello.GetHashCode());
			}
		}
		/// <returns>
		/// The <see cref="T:System.String"/> that represents the current <see cref="TlsNamedGroup"/>.
		/// </returns>
		public override string ToString() => $"Name: {Name}, GenerateKeyShareInClientHello: {GenerateKeyShareInClientHello}";

		/// <summary>
		/// Carries only the id and the key-share flag; the name and cached availability are not
		/// passed on.
		/// </summary>
		internal SignedTlsNamedGroup ujebj()
		{
			return new SignedTlsNamedGroup(Value, GenerateKeyShareInClientHello);
		}

		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the secp256r1 TLS 1.3 named group (elliptic curve).
		/// </summary>
		public static TlsNamedGroup Secp256r1 => _secp256r1;
		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the secp384r1 TLS 1.3 named group (elliptic curve).
		/// </summary>
		public static TlsNamedGroup Secp384r1 => _secp384r1;
		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the secp521r1 TLS 1.3 named group (elliptic curve).
		/// </summary>
		public static TlsNamedGroup Secp521r1 => _secp521r1;
		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the x25519 TLS 1.3 named group (elliptic curve).
		/// </summary>
		public static TlsNamedGroup X25519 => _x25519;
		internal static TlsNamedGroup X448 => _x448;
		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the finite field diffie-hellman ffdhe2048 TLS 1.3 named group.
		/// </summary>
		public static TlsNamedGroup Ffdhe2048 => _ffdhe2048;
		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the finite field diffie-hellman ffdhe3072 TLS 1.3 named group.
		/// </summary>
		public static TlsNamedGroup Ffdhe3072 => _ffdhe3072;
		/// <summary>
		/// Gets <see cref="TlsNamedGroup"/> that identifies the finite field diffie-hellman ffdhe4096 TLS 1.3 named group.
		/// </summary>
		public static TlsNamedGroup Ffdhe4096 => _ffdhe4096;
		internal static TlsNamedGroup Ffdhe6144 => _ffdhe6144;
		internal static TlsNamedGroup Ffdhe8192 => _ffdhe8192;

		/// <summary>
		/// The yield order is the preference order offered in negotiation: x25519 first, then the
		/// NIST curves by size, then x448, then the finite-field groups by size. Because this is an
		/// iterator, the refresh and the availability checks run only when enumeration starts, and
		/// again on each enumeration.
		/// </summary>
		internal static IEnumerable<TlsNamedGroup> yqksi()
		{
			bwewo();

			if (_x25519.IsAvailable)
				yield return _x25519;
			if (_secp256r1.IsAvailable)
				yield return _secp256r1;
			if (_secp384r1.IsAvailable)
				yield return _secp384r1;
			if (_secp521r1.IsAvailable)
				yield return _secp521r1;
			if (_x448.IsAvailable)
				yield return _x448;
			if (_ffdhe2048.IsAvailable)
				yield return _ffdhe2048;
			if (_ffdhe3072.IsAvailable)
				yield return _ffdhe3072;
			if (_ffdhe4096.IsAvailable)
				yield return _ffdhe4096;
			if (_ffdhe6144.IsAvailable)
				yield return _ffdhe6144;
			if (_ffdhe8192.IsAvailable)
				yield return _ffdhe8192;
		}
		/// <summary>
		/// Only groups currently reported unavailable are re-checked, so a group once found
		/// available stays available for the life of the process, while a failed check can later
		/// succeed.
		/// </summary>
		internal static void bwewo()
		{
			if (!_x25519.IsAvailable)
				_x25519.RefreshStatus();
			if (!_secp256r1.IsAvailable)
				_secp256r1.RefreshStatus();
			if (!_secp384r1.IsAvailable)
				_secp384r1.RefreshStatus();
			if (!_secp521r1.IsAvailable)
				_secp521r1.RefreshStatus();
			if (!_x448.IsAvailable)
				_x448.RefreshStatus();
			if (!_ffdhe2048.IsAvailable)
				_ffdhe2048.RefreshStatus();
			if (!_ffdhe3072.IsAvailable)
				_ffdhe3072.RefreshStatus();
			if (!_ffdhe4096.IsAvailable)
				_ffdhe4096.RefreshStatus();
			if (!_ffdhe6144.IsAvailable)
				_ffdhe6144.RefreshStatus();
			if (!_ffdhe8192.IsAvailable)
				_ffdhe8192.RefreshStatus();
		}
		internal void RefreshStatus()
		{
			_isAvailable = CheckAvailability();
		}

		/// <summary>
		/// Any exception from a support probe is swallowed and counted as unavailable, so a missing
		/// provider or a failing probe never escapes to the caller of IsAvailable. x448, ffdhe6144
		/// and ffdhe8192 always return false here, which keeps them out of yqksi.
		/// </summary>
		private bool CheckAvailability()
		{
			try
			{
				switch (Value)
				{
					case NamedGroup.secp256r1:
						return TlsCurveSupport.CheckCurveSupport(TlsProtocol.TLS13, EccCurve.NamedCurves.secP256r1);
					case NamedGroup.secp384r1:
						return TlsCurveSupport.CheckCurveSupport(TlsProtocol.TLS13, EccCurve.NamedCurves.secP384r1);
					case NamedGroup.secp521r1:
						return TlsCurveSupport.CheckCurveSupport(TlsProtocol.TLS13, EccCurve.NamedCurves.secP521r1);
					case NamedGroup.x25519:
						return TlsCurveSupport.CheckCurveSupport(TlsProtocol.TLS13, EccCurve.NamedCurves.curve25519);
					case NamedGroup.x448:
						return false;
					// Finite-field groups need both the Diffie-Hellman parameter support and a
					// provider that accepts the given key size in bits, for example 2048 for
					// ffdhe2048.
					case NamedGroup.ffdhe2048:
						return DHParamsHelper.IsAlgorithmSupported && AsymmetricKeyAlgorithm.IsSupported(AsymmetricKeyAlgorithmId.DiffieHellman, null, 2048);
					case NamedGroup.ffdhe3072:
						return DHParamsHelper.IsAlgorithmSupported && AsymmetricKeyAlgorithm.IsSupported(AsymmetricKeyAlgorithmId.DiffieHellman, null, 3072);
					case NamedGroup.ffdhe4096:
						return DHParamsHelper.IsAlgorithmSupported && AsymmetricKeyAlgorithm.IsSupported(AsymmetricKeyAlgorithmId.DiffieHellman, null, 4096);
					case NamedGroup.ffdhe6144:
						return false;
					case NamedGroup.ffdhe8192:
						return false;
				}

				// Reached for any id not listed above, which then counts as unavailable.
				return false;
			}
			catch
			{
				return false;
			}
		}
	}
}
