using System;
using System.IO;
using System.Security.Cryptography;
using Asn1Internal;
using Rebex.Internal;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A private key with the identifier of its algorithm, encoded as the PKCS#8 PrivateKeyInfo
	/// SEQUENCE of a version, an AlgorithmIdentifier, an OCTET STRING that holds the key and an
	/// optional public key.
	/// </summary>
	public class PrivateKeyInfo : IAsn1Object
	{
		internal const string EcOid = "1.2.840.10045.2.1";
		internal const string Ed25519Oid = "1.3.101.112";
		internal const string X25519Oid = "1.3.101.110";
		private const string Pbes2Oid = "1.2.840.113549.1.5.13";
		private const string Pbkdf2Oid = "1.2.840.113549.1.5.12";

		/// <summary>
		/// The layouts of key data that can be told apart by the shape of their outer SEQUENCE.
		/// </summary>
		public enum KeyFormat
		{
			/// <summary>A SubjectPublicKeyInfo.</summary>
			PublicKey,
			/// <summary>A PKCS#8 EncryptedPrivateKeyInfo.</summary>
			EncryptedPrivateKey,
			/// <summary>A bare RSA or DSA private key SEQUENCE of INTEGERs.</summary>
			RawPrivateKey,
			/// <summary>An unencrypted PKCS#8 PrivateKeyInfo.</summary>
			PrivateKey,
		}

		private Asn1Integer version;
		private AlgorithmIdentifier algorithm;
		private Asn1OctetString privateKey;
		private Asn1Any attributes;
		private PublicKeyInfo.BitStringValue publicKey;
		private AsymmetricKeyAlgorithmId? algorithmId;

		/// <summary>
		/// Creates an empty instance to be filled by loading.
		/// </summary>
		public PrivateKeyInfo()
		{
		}

		/// <summary>
		/// Creates a private key info from an algorithm identifier, the contents of the private key
		/// OCTET STRING, an optional public key and the algorithm the key is for.
		/// </summary>
		public PrivateKeyInfo(AlgorithmIdentifier algorithm, byte[] privateKey, byte[] publicKey, AsymmetricKeyAlgorithmId algorithmId)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");

			string oid = algorithm.Oid.Value;
			// An Ed25519 private key given as seed followed by public key is split into both halves.
			if ((oid == Ed25519Oid || oid == X25519Oid) && privateKey.Length == 64)
			{
				if (publicKey == null)
				{
					publicKey = new byte[32];
					Buffer.BlockCopy(privateKey, 32, publicKey, 0, 32);
				}
				byte[] seed = new byte[32];
				Buffer.BlockCopy(privateKey, 0, seed, 0, 32);
				privateKey = seed;
			}

			this.version = new Asn1Integer(publicKey == null ? 0 : 1);
			this.algorithm = algorithm;
			this.privateKey = new Asn1OctetString(privateKey, true);
			if (publicKey != null)
				this.publicKey = new PublicKeyInfo.BitStringValue(publicKey);
			this.algorithmId = algorithmId;
		}

		/// <summary>
		/// Creates an RSA private key info from .NET parameters.
		/// </summary>
		public PrivateKeyInfo(RSAParameters parameters)
		{
			if (parameters.Modulus == null || parameters.Exponent == null || parameters.D == null || parameters.P == null || parameters.Q == null || parameters.InverseQ == null)
				throw new CryptographicException("RSA private key parameters are incomplete.");

			this.version = new Asn1Integer(0);
			this.algorithm = new AlgorithmIdentifier(PublicKeyInfo.RsaOid, new Asn1Null().GetEncoded());
			this.privateKey = new Asn1OctetString(Asn1Writer.Encode(new RsaPrivateKey(parameters)), false);
			this.algorithmId = AsymmetricKeyAlgorithmId.RSA;
		}

		/// <summary>
		/// Creates a DSA private key info from .NET parameters, with the domain parameters in the
		/// algorithm identifier and X as the key.
		/// </summary>
		public PrivateKeyInfo(DSAParameters parameters)
		{
			if (parameters.P == null || parameters.Q == null || parameters.G == null || parameters.X == null)
				throw new CryptographicException("DSA private key parameters are incomplete.");

			DssParameters domain = new DssParameters(new Asn1Integer(parameters.P, false), new Asn1Integer(parameters.Q, false), new Asn1Integer(parameters.G, false));
			this.version = new Asn1Integer(0);
			this.algorithm = new AlgorithmIdentifier(PublicKeyInfo.DsaOid, Asn1Writer.Encode(domain));
			this.privateKey = new Asn1OctetString(Asn1Writer.Encode(new Asn1Integer(parameters.X, false)), false);
			this.algorithmId = AsymmetricKeyAlgorithmId.DSA;
		}

		/// <summary>
		/// Creates an EC private key info from an ECPrivateKey: the algorithm is id-ecPublicKey with
		/// the key's named curve as its parameters, and the encoded ECPrivateKey is the key.
		/// </summary>
		internal PrivateKeyInfo(galnovex.sugic key, AsymmetricKeyAlgorithmId algorithmId)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			if (key.CurveOid == null)
				throw new CryptographicException("EC private key has no named curve.");

			this.version = new Asn1Integer(0);
			this.algorithm = AlgorithmIdentifier.nhcjz((ObjectIdentifier)EcOid, key.CurveOid);
			this.privateKey = new Asn1OctetString(galnovex.gqxtn.gelyr(key), false);
			this.algorithmId = algorithmId;
		}

		/// <summary>
		/// Gets the identifier of the key algorithm.
		/// </summary>
		public AlgorithmIdentifier KeyAlgorithm
		{
			get { return this.algorithm; }
		}

		/// <summary>
		/// Gets the asymmetric algorithm the key is meant for, or null when only the algorithm
		/// identifier tells.
		/// </summary>
		internal AsymmetricKeyAlgorithmId? AlgorithmId
		{
			get { return this.algorithmId; }
		}

		/// <summary>
		/// Gets the SSH name of the key type, such as ssh-rsa or ecdsa-sha2-nistp256.
		/// </summary>
		internal string tklfi
		{
			get
			{
				CheckLoaded();
				switch (this.algorithm.Oid.Value)
				{
					case PublicKeyInfo.RsaOid:
						return SshAlgorithmNames.SshRsa;
					case PublicKeyInfo.DsaOid:
						return SshAlgorithmNames.SshDss;
					case Ed25519Oid:
						return SshAlgorithmNames.SshEd25519;
					case EcOid:
						byte[] curve = PublicKeyInfo.GetAlgorithmParameters(this.algorithm);
						switch (curve == null ? null : ObjectIdentifier.Parse(curve).Value)
						{
							case "1.2.840.10045.3.1.7":
								return SshAlgorithmNames.EcdsaSha2Nistp256;
							case "1.3.132.0.34":
								return SshAlgorithmNames.EcdsaSha2Nistp384;
							case "1.3.132.0.35":
								return SshAlgorithmNames.EcdsaSha2Nistp521;
						}
						throw new CryptographicException("Unsupported elliptic curve.");
					default:
						throw new CryptographicException("Unsupported key algorithm.");
				}
			}
		}

		/// <summary>
		/// Reads an SSH-style block: a 32-bit big-endian length followed by that many bytes.
		/// </summary>
		public static byte[] ReadBlock(BinaryReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			byte[] header = reader.ReadBytes(4);
			if (header.Length != 4)
				throw new CryptographicException("Unexpected end of key data.");

			long length = ((long)header[0] << 24) | ((long)header[1] << 16) | ((long)header[2] << 8) | header[3];
			if (length > reader.BaseStream.Length - reader.BaseStream.Position)
				throw new CryptographicException("Invalid key block length.");

			byte[] block = reader.ReadBytes((int)length);
			if (block.Length != length)
				throw new CryptographicException("Unexpected end of key data.");
			return block;
		}

		/// <summary>
		/// Loads the key from a PKCS#8 PrivateKeyInfo, a PKCS#8 EncryptedPrivateKeyInfo (PBES2, with
		/// the given password) or a bare RSA or DSA private key.
		/// </summary>
		internal void oysgv(byte[] data, string password)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			KeyFormat format;
			Rebex.Security.Certificates.KeyAlgorithm keyAlgorithm;
			string label;
			if (!PrivateKeyFormatDetector.Detect(data, data.Length, out format, out keyAlgorithm, out label))
				throw new CryptographicException("Unsupported private key format.");

			switch (format)
			{
				case KeyFormat.PrivateKey:
					Load(data);
					break;
				case KeyFormat.EncryptedPrivateKey:
					if (password == null)
						throw new CryptographicException("The private key is encrypted and no password was given.");
					Load(Decrypt(data, password));
					break;
				case KeyFormat.RawPrivateKey:
					if (keyAlgorithm == Rebex.Security.Certificates.KeyAlgorithm.RSA)
					{
						RsaPrivateKey rsa = new RsaPrivateKey();
						Asn1Decoder.Decode(rsa, data);
						CopyFrom(new PrivateKeyInfo(rsa.GetParameters()));
					}
					else
					{
						CopyFrom(new PrivateKeyInfo(ReadRawDsaKey(data)));
					}
					break;
				default:
					throw new CryptographicException("The data holds a public key, not a private key.");
			}
		}

		/// <summary>
		/// Sets the asymmetric algorithm the key is meant for, or clears it to let the algorithm
		/// identifier decide.
		/// </summary>
		internal void lxrlb(AsymmetricKeyAlgorithmId? algorithmId)
		{
			this.algorithmId = algorithmId;
		}

		/// <summary>
		/// Returns the contents of the private key OCTET STRING. For Ed25519 with a known public key
		/// this is the 32-byte seed followed by the public key.
		/// </summary>
		internal byte[] gmdjh()
		{
			CheckLoaded();
			byte[] value = this.privateKey.Value;
			if (this.algorithm.Oid.Value == Ed25519Oid && this.publicKey != null)
			{
				byte[] publicValue = this.publicKey.Value;
				byte[] result = new byte[value.Length + publicValue.Length];
				Buffer.BlockCopy(value, 0, result, 0, value.Length);
				Buffer.BlockCopy(publicValue, 0, result, value.Length, publicValue.Length);
				return result;
			}
			return (byte[])value.Clone();
		}

		/// <summary>
		/// Returns the raw private key of an Ed25519 or X25519 key (the 32-byte seed).
		/// </summary>
		internal byte[] bengj()
		{
			CheckLoaded();
			return (byte[])this.privateKey.Value.Clone();
		}

		/// <summary>
		/// Returns the public key stored with the private key, or null when there is none.
		/// </summary>
		internal byte[] kqkqa()
		{
			CheckLoaded();
			return this.publicKey == null ? null : this.publicKey.Value;
		}

		/// <summary>
		/// Returns the RSA parameters of the key, including the private ones.
		/// </summary>
		public RSAParameters GetRSAParameters()
		{
			CheckAlgorithm(PublicKeyInfo.RsaOid);
			RsaPrivateKey key = new RsaPrivateKey();
			Asn1Decoder.Decode(key, this.privateKey.Value);
			return key.GetParameters();
		}

		/// <summary>
		/// Returns the DSA parameters of the key, including X and the Y computed from it.
		/// </summary>
		public DSAParameters GetDSAParameters()
		{
			CheckAlgorithm(PublicKeyInfo.DsaOid);
			byte[] domain = PublicKeyInfo.GetAlgorithmParameters(this.algorithm);
			if (domain == null)
				throw new CryptographicException("DSA parameters are missing.");

			DSAParameters result = DssParameters.Parse(domain);
			Asn1Integer x = new Asn1Integer();
			Asn1Decoder.Decode(x, this.privateKey.Value);
			result.X = Asn1Integer.FitToLength(x.Value, result.Q.Length, result.Q.Length + 1);
			// Y = G^X mod P.
			System.Numerics.BigInteger p = new System.Numerics.BigInteger(result.P, true, true);
			System.Numerics.BigInteger g = new System.Numerics.BigInteger(result.G, true, true);
			System.Numerics.BigInteger xValue = new System.Numerics.BigInteger(result.X, true, true);
			byte[] y = System.Numerics.BigInteger.ModPow(g, xValue, p).ToByteArray(true, true);
			result.Y = Asn1Integer.FitToLength(y, result.P.Length, result.P.Length + 1);
			return result;
		}

		/// <summary>
		/// Returns the DSA parameters of the key with its private value.
		/// </summary>
		internal DSAParameters sxqdl()
		{
			return GetDSAParameters();
		}

		/// <summary>
		/// Returns the public key that belongs to this private key.
		/// </summary>
		public PublicKeyInfo GetPublicKey()
		{
			CheckLoaded();
			string oid = this.algorithm.Oid.Value;
			switch (oid)
			{
				case PublicKeyInfo.RsaOid:
					RSAParameters rsa = GetRSAParameters();
					return new PublicKeyInfo(new RSAParameters { Modulus = rsa.Modulus, Exponent = rsa.Exponent });
				case PublicKeyInfo.DsaOid:
					DSAParameters dsa = GetDSAParameters();
					dsa.X = null;
					return new PublicKeyInfo(dsa);
			}

			if (this.publicKey != null)
				return new PublicKeyInfo(this.algorithm, this.publicKey.Value);

			if (oid == EcOid)
			{
				using (ECDsa ec = ECDsa.Create())
				{
					ec.ImportPkcs8PrivateKey(Encode(), out _);
					PublicKeyInfo result = new PublicKeyInfo();
					Asn1Decoder.Decode(result, ec.ExportSubjectPublicKeyInfo());
					return result;
				}
			}

			throw new CryptographicException("Public key is not available.");
		}

		/// <summary>
		/// Writes the key to a stream in the given format. The raw PKCS#8 format is not encrypted,
		/// so it takes no password.
		/// </summary>
		public void Save(Stream output, string password, PrivateKeyFormat format)
		{
			if (output == null)
				throw new ArgumentNullException("output");

			switch (format)
			{
				case PrivateKeyFormat.RawPkcs8:
					if (password != null)
						throw new ArgumentException("The raw PKCS#8 format cannot be protected by a password.", "password");
					byte[] data = Encode();
					output.Write(data, 0, data.Length);
					break;
				default:
					throw new ArgumentOutOfRangeException("format");
			}
		}

		/// <summary>
		/// Returns the DER encoding of the unencrypted PKCS#8 PrivateKeyInfo.
		/// </summary>
		internal byte[] Encode()
		{
			return Asn1Writer.Encode(this);
		}

		private void CheckLoaded()
		{
			if (this.algorithm == null || this.privateKey == null)
				throw new CryptographicException("Private key is missing.");
		}

		private void CheckAlgorithm(string oid)
		{
			CheckLoaded();
			if (this.algorithm.Oid.Value != oid)
				throw new CryptographicException("Unexpected key algorithm.");
		}

		private void CopyFrom(PrivateKeyInfo other)
		{
			this.version = other.version;
			this.algorithm = other.algorithm;
			this.privateKey = other.privateKey;
			this.attributes = other.attributes;
			this.publicKey = other.publicKey;
			if (this.algorithmId == null)
				this.algorithmId = other.algorithmId;
		}

		private void Load(byte[] data)
		{
			PrivateKeyInfo loaded = new PrivateKeyInfo();
			Asn1Decoder.Decode(loaded, data);
			string oid = loaded.algorithm.Oid.Value;
			if (oid == Ed25519Oid || oid == X25519Oid)
			{
				// RFC 8410 wraps the raw key in a further OCTET STRING.
				Asn1OctetString inner = new Asn1OctetString();
				Asn1Decoder.Decode(inner, loaded.privateKey.Value);
				loaded.privateKey = inner;
			}
			CopyFrom(loaded);
		}

		/// <summary>
		/// Reads a bare DSA key: a SEQUENCE of version, p, q, g, y and x.
		/// </summary>
		private static DSAParameters ReadRawDsaKey(byte[] data)
		{
			IntegerSequence sequence = new IntegerSequence(6);
			Asn1Decoder.Decode(sequence, data);
			DSAParameters result = new DSAParameters();
			result.P = Asn1Integer.TrimLeadingZeros(sequence.Items[1].Value);
			result.Q = Asn1Integer.TrimLeadingZeros(sequence.Items[2].Value);
			result.G = Asn1Integer.FitToLength(sequence.Items[3].Value, result.P.Length, result.P.Length + 1);
			result.Y = Asn1Integer.FitToLength(sequence.Items[4].Value, result.P.Length, result.P.Length + 1);
			result.X = Asn1Integer.FitToLength(sequence.Items[5].Value, result.Q.Length, result.Q.Length + 1);
			return result;
		}

		/// <summary>
		/// Decrypts a PKCS#8 EncryptedPrivateKeyInfo protected by PBES2 with PBKDF2 and AES-CBC or
		/// 3DES-CBC, returning the encoded PrivateKeyInfo.
		/// </summary>
		private static byte[] Decrypt(byte[] data, string password)
		{
			EncryptedData encrypted = new EncryptedData();
			Asn1Decoder.Decode(encrypted, data);
			if (encrypted.Algorithm.Oid.Value != Pbes2Oid)
				throw new CryptographicException("Unsupported private key encryption algorithm.");

			Pbes2Parameters pbes2 = new Pbes2Parameters();
			Asn1Decoder.Decode(pbes2, PublicKeyInfo.GetAlgorithmParameters(encrypted.Algorithm));
			if (pbes2.KeyDerivationAlgorithm.Oid.Value != Pbkdf2Oid)
				throw new CryptographicException("Unsupported key derivation function.");

			Pbkdf2Parameters kdf = new Pbkdf2Parameters();
			Asn1Decoder.Decode(kdf, PublicKeyInfo.GetAlgorithmParameters(pbes2.KeyDerivationAlgorithm));

			SymmetricAlgorithm cipher;
			int keyLength;
			switch (pbes2.EncryptionAlgorithm.Oid.Value)
			{
				case "2.16.840.1.101.3.4.1.2": cipher = Aes.Create(); keyLength = 16; break;
				case "2.16.840.1.101.3.4.1.22": cipher = Aes.Create(); keyLength = 24; break;
				case "2.16.840.1.101.3.4.1.42": cipher = Aes.Create(); keyLength = 32; break;
				case "1.2.840.113549.3.7": cipher = TripleDES.Create(); keyLength = 24; break;
				default: throw new CryptographicException("Unsupported private key encryption algorithm.");
			}

			using (cipher)
			{
				Asn1OctetString iv = new Asn1OctetString();
				Asn1Decoder.Decode(iv, PublicKeyInfo.GetAlgorithmParameters(pbes2.EncryptionAlgorithm));
				HashAlgorithmName prf = kdf.GetPrf();
				byte[] key = Rfc2898DeriveBytes.Pbkdf2(EncodingTools.UTF8.GetBytes(password), kdf.Salt, kdf.Iterations, prf, keyLength);
				cipher.Key = key;
				try
				{
					return cipher.DecryptCbc(encrypted.Data, iv.Value, PaddingMode.PKCS7);
				}
				catch (CryptographicException ex)
				{
					throw new CryptographicException("Unable to decrypt the private key; the password may be wrong.", ex);
				}
			}
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			this.version = null;
			this.algorithm = null;
			this.privateKey = null;
			this.attributes = null;
			this.publicKey = null;
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					this.version = new Asn1Integer();
					return this.version;
				case 1:
					this.algorithm = new AlgorithmIdentifier();
					return this.algorithm;
				case 2:
					this.privateKey = new Asn1OctetString();
					return this.privateKey;
				case Asn1Decoder.ContextSpecificIndex:
					this.attributes = new Asn1Any(index);
					return this.attributes;
				case Asn1Decoder.ContextSpecificIndex + 1:
					this.publicKey = new PublicKeyInfo.BitStringValue();
					return this.publicKey;
				default:
					return null;
			}
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Object.Finish()
		{
			if (this.version == null)
				throw new CryptographicException("Version not found in private key info.");
			if (this.algorithm == null)
				throw new CryptographicException("Algorithm not found in private key info.");
			if (this.privateKey == null)
				throw new CryptographicException("Private key not found in private key info.");
		}

		void IAsn1Object.Encode(Asn1Writer writer)
		{
			CheckLoaded();
			string oid = this.algorithm.Oid.Value;
			IAsn1Object key = this.privateKey;
			if (oid == Ed25519Oid || oid == X25519Oid)
				key = new Asn1OctetString(Asn1Writer.Encode(this.privateKey), false);

			Asn1Writer content = new Asn1Writer();
			new Asn1Integer(this.publicKey == null ? 0 : 1).Encode(content);
			((IAsn1Object)this.algorithm).Encode(content);
			key.Encode(content);
			if (this.attributes != null)
				this.attributes.Encode(content);
			if (this.publicKey != null)
			{
				byte[] bits = Asn1Writer.Encode(this.publicKey);
				bits = Asn1Writer.ReplaceTag(bits, Asn1Tag.ContextSpecific, 1);
				content.WriteRaw(bits, 0, bits.Length);
			}
			writer.WriteElement(new byte[] { 0x30 }, content.ToArray());
		}

		/// <summary>
		/// A SEQUENCE of a fixed number of INTEGERs.
		/// </summary>
		private class IntegerSequence : IAsn1Object
		{
			public readonly Asn1Integer[] Items;
			private int count;

			public IntegerSequence(int length)
			{
				this.Items = new Asn1Integer[length];
				for (int i = 0; i < length; i++)
					this.Items[i] = new Asn1Integer();
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
				Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				this.count = index + 1;
				return index < this.Items.Length ? this.Items[index] : null;
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
			}

			void IAsn1Object.Finish()
			{
				if (this.count < this.Items.Length)
					throw new CryptographicException("Invalid private key.");
			}

			public void Encode(Asn1Writer writer)
			{
				writer.WriteSequence(this.Items);
			}
		}

		/// <summary>
		/// The EncryptedPrivateKeyInfo SEQUENCE of an encryption algorithm and the encrypted data.
		/// </summary>
		private class EncryptedData : IAsn1Object
		{
			public AlgorithmIdentifier Algorithm;
			private Asn1OctetString data;

			public byte[] Data
			{
				get { return this.data.Value; }
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
				Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				switch (index)
				{
					case 0:
						this.Algorithm = new AlgorithmIdentifier();
						return this.Algorithm;
					case 1:
						this.data = new Asn1OctetString();
						return this.data;
					default:
						return null;
				}
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
			}

			void IAsn1Object.Finish()
			{
				if (this.Algorithm == null || this.data == null)
					throw new CryptographicException("Invalid encrypted private key.");
			}

			public void Encode(Asn1Writer writer)
			{
				writer.WriteSequence(new IAsn1Object[] { this.Algorithm, this.data });
			}
		}

		/// <summary>
		/// PBKDF2 parameters: salt, iteration count, optional key length and optional PRF.
		/// </summary>
		private class Pbkdf2Parameters : IAsn1Object
		{
			private Asn1OctetString salt;
			private Asn1Integer iterations;
			private Asn1Integer keyLength;
			private AlgorithmIdentifier prf;

			public byte[] Salt
			{
				get { return this.salt.Value; }
			}

			public int Iterations
			{
				get
				{
					byte[] value = Asn1Integer.TrimLeadingZeros(this.iterations.Value);
					if (value.Length > 3)
						throw new CryptographicException("PBKDF2 iteration count is too large.");
					int result = 0;
					for (int i = 0; i < value.Length; i++)
						result = (result << 8) | value[i];
					return result;
				}
			}

			public HashAlgorithmName GetPrf()
			{
				if (this.prf == null)
					return HashAlgorithmName.SHA1;

				switch (this.prf.Oid.Value)
				{
					case "1.2.840.113549.2.7": return HashAlgorithmName.SHA1;
					case "1.2.840.113549.2.9": return HashAlgorithmName.SHA256;
					case "1.2.840.113549.2.10": return HashAlgorithmName.SHA384;
					case "1.2.840.113549.2.11": return HashAlgorithmName.SHA512;
					default: throw new CryptographicException("Unsupported PBKDF2 pseudo-random function.");
				}
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
				Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				switch (index)
				{
					case 0:
						this.salt = new Asn1OctetString();
						return this.salt;
					case 1:
						this.iterations = new Asn1Integer();
						return this.iterations;
					case 2:
						if (tag == Asn1Tag.Integer)
						{
							this.keyLength = new Asn1Integer();
							return this.keyLength;
						}
						this.prf = new AlgorithmIdentifier();
						return this.prf;
					case 3:
						this.prf = new AlgorithmIdentifier();
						return this.prf;
					default:
						return null;
				}
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
			}

			void IAsn1Object.Finish()
			{
				if (this.salt == null || this.iterations == null)
					throw new CryptographicException("Invalid PBKDF2 parameters.");
			}

			public void Encode(Asn1Writer writer)
			{
				if (this.keyLength != null && this.prf != null)
					writer.WriteSequence(new IAsn1Object[] { this.salt, this.iterations, this.keyLength, this.prf });
				else if (this.keyLength != null)
					writer.WriteSequence(new IAsn1Object[] { this.salt, this.iterations, this.keyLength });
				else if (this.prf != null)
					writer.WriteSequence(new IAsn1Object[] { this.salt, this.iterations, this.prf });
				else
					writer.WriteSequence(new IAsn1Object[] { this.salt, this.iterations });
			}
		}
	}
}
