/*
 * Describes the cipher of a TLS connection: bulk cipher, MAC, mode, the key, IV and MAC sizes,
 * the protocol version, the key exchange, the suite and the signature hash. okhtk is the value
 * of a connection that has negotiated nothing yet.
 */
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Cipher of a TLS connection.
	/// </summary>
	public sealed class TlsCipher
	{
		private readonly TlsBulkCipherAlgorithm cipherAlgorithm;
		private readonly TlsMacAlgorithm macAlgorithm;
		private readonly TlsBulkCipherMode cipherMode;
		private readonly int blockSize;
		private readonly int keySize;
		private readonly int keyMaterialSize;
		private readonly int fixedIvSize;
		private readonly int recordIvSize;
		private readonly int macSize;
		private readonly int macKeySize;
		private readonly TlsProtocol protocol;
		private readonly TlsKeyExchangeAlgorithm keyExchangeAlgorithm;
		private readonly TlsCipherSuiteId suiteId;
		private readonly SignatureHashAlgorithm signatureHashAlgorithm;
		private readonly bool isExportable;

		/// <summary>
		/// The cipher of a connection that has negotiated none: every value is None or 0.
		/// </summary>
		internal static readonly TlsCipher okhtk = new TlsCipher(TlsBulkCipherAlgorithm.None, TlsMacAlgorithm.None, TlsBulkCipherMode.None, 0, 0, 0, 0, 0, 0, 0, TlsProtocol.None, TlsKeyExchangeAlgorithm.None, TlsCipherSuiteId.NULL, SignatureHashAlgorithm.Unsupported, false);

		internal TlsCipher(TlsBulkCipherAlgorithm cipherAlgorithm, TlsMacAlgorithm macAlgorithm, TlsBulkCipherMode cipherMode, int blockSize, int keySize, int keyMaterialSize, int fixedIvSize, int recordIvSize, int macSize, int macKeySize, TlsProtocol protocol, TlsKeyExchangeAlgorithm keyExchangeAlgorithm, TlsCipherSuiteId suiteId, SignatureHashAlgorithm signatureHashAlgorithm, bool isExportable)
		{
			this.cipherAlgorithm = cipherAlgorithm;
			this.macAlgorithm = macAlgorithm;
			this.cipherMode = cipherMode;
			this.blockSize = blockSize;
			this.keySize = keySize;
			this.keyMaterialSize = keyMaterialSize;
			this.fixedIvSize = fixedIvSize;
			this.recordIvSize = recordIvSize;
			this.macSize = macSize;
			this.macKeySize = macKeySize;
			this.protocol = protocol;
			this.keyExchangeAlgorithm = keyExchangeAlgorithm;
			this.suiteId = suiteId;
			this.signatureHashAlgorithm = signatureHashAlgorithm;
			this.isExportable = isExportable;
		}

		/// <summary>
		/// Gets the protocol version of the connection.
		/// </summary>
		public TlsProtocol Protocol
		{
			get { return protocol; }
		}

		/// <summary>
		/// Gets the key exchange algorithm of the cipher suite.
		/// </summary>
		public TlsKeyExchangeAlgorithm KeyExchangeAlgorithm
		{
			get { return keyExchangeAlgorithm; }
		}

		/// <summary>
		/// Gives the negotiated protocol as a version flag; an error when nothing was negotiated.
		/// </summary>
		internal galnovex.enxxq<TlsVersion> ovnaw()
		{
			switch (protocol)
			{
				case TlsProtocol.TLS10: return TlsVersion.TLS10;
				case TlsProtocol.TLS11: return TlsVersion.TLS11;
				case TlsProtocol.TLS12: return TlsVersion.TLS12;
				case TlsProtocol.TLS13: return TlsVersion.TLS13;
				case TlsProtocol.SSL30: return TlsVersion.SSL30;
				default: return new galnovex.enxxq<TlsVersion>((galnovex.wahgh)new System.InvalidOperationException("No protocol has been negotiated."));
			}
		}

		/// <summary>
		/// Describes the cipher as the log shows it, such as "TLS 1.3, ECDHE, AES with 128-bit key
		/// in GCM mode".
		/// </summary>
		public override string ToString()
		{
			string text = adjlw(protocol) + ", " + keyExchangeAlgorithm + ", " + cipherAlgorithm + " with " + (keySize * 8) + "-bit key";
			if (cipherMode != TlsBulkCipherMode.None)
				text += " in " + cipherMode + " mode";
			if (macAlgorithm != TlsMacAlgorithm.None)
				text += ", " + macAlgorithm + " MAC";
			return text;
		}

		/// <summary>
		/// Gives the name of a protocol version as written in logs, such as "TLS 1.2".
		/// </summary>
		internal static string adjlw(TlsProtocol protocol)
		{
			switch (protocol)
			{
				case TlsProtocol.SSL30: return "SSL 3.0";
				case TlsProtocol.TLS10: return "TLS 1.0";
				case TlsProtocol.TLS11: return "TLS 1.1";
				case TlsProtocol.TLS12: return "TLS 1.2";
				case TlsProtocol.TLS13: return "TLS 1.3";
				default: return protocol.ToString();
			}
		}
	}
}
