/*
 * Declares the cryptographic building blocks used internally: private key loading and key-pair
 * access, symmetric and block ciphers, AEAD encryption and decryption, hash signing, byte
 * transforms and buffers, and an ASN.1 writer. The contracts connect through shared Pkcs types. A
 * PrivateKeyInfo returned by IPrivateKeyLoader.Load has the same type that IKeyPairSource returns
 * and that IKeyAlgorithmFactory and Convert accept. IAeadFactory builds four kinds of cipher
 * object, all from the same pair of a key and an nppyj options value.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;
using AsymmetricKeyAlgorithmId = Rebex.Security.Cryptography.AsymmetricKeyAlgorithmId;
using HashingAlgorithmId = Rebex.Security.Cryptography.HashingAlgorithmId;
using KeyMaterialDeriver = Rebex.Security.Cryptography.KeyMaterialDeriver;

namespace Rebex.Internal
{
	internal interface IPrivateKeyLoader
	{
		PrivateKeyInfo Load(svvim source, string password);

		rdbkj Convert(PrivateKeyInfo privateKey);
	}

	internal interface IKeyPairSource
	{
		CspParameters GetCspParameters();

		PublicKeyInfo GetPublicKey();

		PrivateKeyInfo GetPrivateKey(bool includePublicKey);
	}

	internal interface IAlgorithmTransform
	{
		AlgorithmIdentifier Algorithm { get; }

		byte[] Transform(byte[] data);
	}

	internal interface IKeyAlgorithmFactory
	{
		IKeyAlgorithmInfo Create();

		IKeyAlgorithmInfo Create(PrivateKeyInfo privateKey);

		IKeyAlgorithmInfo Create(PublicKeyInfo publicKey);
	}

	internal interface IKeyAlgorithmInfo
	{
		string Name { get; }

		AsymmetricKeyAlgorithmId Algorithm { get; }

		int KeySize { get; }
	}

	internal interface IKeyMaterialDeriverFactory
	{
		KeyMaterialDeriver Create(byte[] keyMaterial);
	}

	internal interface ISymmetricAlgorithm
	{
		byte[] Key { get; set; }

		byte[] IV { get; set; }

		int KeySize { get; set; }

		/// <summary>
		/// Each KeySizes entry gives a minimum, a maximum and a step in bits; for example, 128, 256
		/// and 64 allow 128, 192 and 256.
		/// </summary>
		KeySizes[] LegalKeySizes { get; }

		ICryptoTransform CreateEncryptor();

		ICryptoTransform CreateEncryptor(byte[] key, byte[] iv);

		ICryptoTransform CreateDecryptor();

		ICryptoTransform CreateDecryptor(byte[] key, byte[] iv);

		void GenerateKey();

		void GenerateIV();
	}

	internal interface IByteBuffer
	{
		byte[] ToArray();

		void WriteTo(Stream output);

		byte GetByte(long index);

		long Length { get; }
	}

	internal interface IByteTransform
	{
		byte[] Transform(byte[] data);
	}

	internal interface IBlockCipher
	{
		int BlockSize { get; }

		/// <summary>
		/// There is no count parameter, so the caller does not choose the length handled per call;
		/// BlockSize is the only length the interface exposes.
		/// </summary>
		void EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);

		void DecryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);
	}

	internal interface IHashSigner
	{
		byte[] SignHash(byte[] hash, HashingAlgorithmId hashAlgorithm);

		bool VerifyHash(byte[] hash, HashingAlgorithmId hashAlgorithm, byte[] signature);
	}

	internal interface IAeadEncryptor : IDisposable
	{
		int Encrypt(vjwcd<byte> nonce, vjwcd<byte> associatedData, vjwcd<byte> input, vjwcd<byte> output, vjwcd<byte> tag);
	}

	internal interface IAeadDecryptor : IDisposable
	{
		int Decrypt(vjwcd<byte> nonce, vjwcd<byte> associatedData, vjwcd<byte> input, vjwcd<byte> output, vjwcd<byte> tag);
	}

	internal interface INonceCipher : erkyc, IDisposable
	{
		void SetNonce(byte[] buffer, int offset, int count);
	}

	internal interface IAeadFactory
	{
		gkayp CreateCipher(byte[] key, nppyj options);

		INonceCipher CreateNonceCipher(byte[] key, nppyj options);

		IAeadEncryptor CreateEncryptor(byte[] key, nppyj options);

		IAeadDecryptor CreateDecryptor(byte[] key, nppyj options);
	}

	internal interface IAsn1Writer
	{
		/// <summary>
		/// The constructed flag of WriteHeader and BeginElement is the ASN.1 bit that marks an
		/// element holding other elements, as SEQUENCE and SET do, rather than a primitive value.
		/// </summary>
		void WriteHeader(Asn1Tag tag, bool constructed, int length);

		IAsn1Writer BeginElement(Asn1Tag tag, bool constructed, int length);

		void WriteBytes(byte[] buffer, int offset, int count);

		void EndElement();

		void WriteValue(edhct value);
	}
}
