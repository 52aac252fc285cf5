using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

#pragma warning disable 1591

namespace galnovex
{
	/// <summary>
	/// Represents TLS handshake message.
	/// </summary>
	internal abstract class TlsHandshakeMessage : rrmzw
	{
		/// <summary>
		/// Message type, the first byte of the header.
		/// </summary>
		private readonly nuqfi messageType;

		/// <summary>
		/// Hash byte of the intrinsic signature algorithms (RSA-PSS, Ed25519).
		/// </summary>
		private const byte IntrinsicHashAlgorithm = 8;

		/// <summary>
		/// Converts the value of this TLS handshake message to its equivalent buffer representation.
		/// </summary>
		/// <param name="buffer">An array of bytes to return encoded TLS handshake message as.</param>
		/// <param name="offset">An array element to start the encoding at.</param>
		public override void irclw(byte[] buffer, int offset)
		{
			// The total size includes the 4-byte header, so the body length is the total minus 4.
			// For example, a size of 40 gives a length of 36, written as 00 00 24.
			var length = gzqss - 4;

			buffer[offset] = (byte)messageType;
			// The length is a 24-bit big-endian field, so bits above 23 are dropped by the masks,
			// and a size over 16 MB would wrap.
			buffer[offset + 1] = (byte)((length >> 16) & 0xff);
			buffer[offset + 2] = (byte)((length >> 8) & 0xff);
			buffer[offset + 3] = (byte)(length & 0xff);
		}

		/// <summary>
		/// Gets the message type of this TLS handshake message.
		/// </summary>
		public nuqfi wwhob => messageType;

		/// <summary>
		/// Initializes a new instance of the <see cref="TlsHandshakeMessage"/> class.
		/// </summary>
		/// <param name="type">The message type of the message to create.</param>
		public TlsHandshakeMessage(nuqfi type) : base(atiti.ojmdz)
		{
			messageType = type;
		}

		/// <summary>
		/// Returns an instance of <see cref="TlsHandshakeMessage"/> derived class, created from given TLS handshake message.
		/// </summary>
		/// <param name="data">A byte array to get TLS handshake message from.</param>
		/// <param name="offset">An array element to start the decoding at.</param>
		/// <param name="length">A number of message bytes in the buffer.</param>
		/// <param name="protocol">Current TLS protocol.</param>
		/// <param name="cipher">Current TLS cipher suite.</param>
		public static TlsHandshakeMessage hpqpq(byte[] data, int offset, int length, TlsProtocol protocol, TlsCipher cipher)
		{
			// The first byte is the handshake message type. Types with no case here return null
			// instead of throwing, so callers must check for null.
			switch (data[offset])
			{
				case 0:
					return new HelloRequestMessage(data, offset, length);

				case 1:
					return new ClientHelloMessage(data, offset, length);

				case 2:
					return new ServerHelloMessage(data, offset, length);

				case 11:
					return new CertificateMessage(data, offset, length);

				case 12:
					// The key exchange and certificate messages depend on the negotiated protocol,
					// and some on the cipher, so both are passed only where the constructor takes
					// them.
					return new ServerKeyExchangeMessage(data, offset, length, protocol, cipher);

				case 13:
					return new CertificateRequestMessage(data, offset, length, protocol);

				case 14:
					return new ServerHelloDoneMessage(data, offset, length);

				case 15:
					return new CertificateVerifyMessage(data, offset, length, protocol);

				case 16:
					return new ClientKeyExchangeMessage(data, offset, length);

				case 20:
					return new FinishedMessage(data, offset, length);
			}

			// Unknown message, ignore.
			return null;
		}

		/// <summary>
		/// Parses an algorithm combination from a given array of bytes.
		/// </summary>
		/// <param name="data">An array of bytes to parse.</param>
		/// <param name="offset">An array element to start parsing at.</param>
		/// <param name="hashAlgorithm">Hashing algorithm.</param>
		/// <param name="keyAlgorithm">Key algorithm.</param>
		/// <param name="parameters">Signature parameters, if RSA PSS</param>
		protected static void gqobv(byte[] data, ref int offset, out SignatureHashAlgorithm? hashAlgorithm, out KeyAlgorithm? keyAlgorithm, out SignatureParameters parameters)
		{
			parameters = null;
			// Each signature code is two bytes, hash first and key second. The caller must ensure
			// that offset + 1 is within the data.
			var hash = data[offset];

			// Hash byte 8 marks a scheme where the two bytes together name one algorithm, so the
			// second byte is part of the code and not a key type.
			if (hash == IntrinsicHashAlgorithm)
			{
				// Building the 16-bit code puts the hash byte in the high position, so 0x08
				// followed by 0x07 reads as 0x0807.
				var scheme = (jhjqd)(ushort)((hash << 8) | data[offset + 1]);
				HashingAlgorithmId hashingAlgorithm;
				switch (scheme)
				{
					case jhjqd.uskgw:
						hashingAlgorithm = HashingAlgorithmId.SHA256;
						break;
					case jhjqd.uykmj:
						hashingAlgorithm = HashingAlgorithmId.SHA384;
						break;
					case jhjqd.vlwul:
						hashingAlgorithm = HashingAlgorithmId.SHA512;
						break;
					case jhjqd.hbogs:
						// Ed25519 leaves the parameters null and reports SHA512 as its hash,
						// matching the pair that the support check expects for this scheme.
						hashAlgorithm = SignatureHashAlgorithm.SHA512;
						keyAlgorithm = KeyAlgorithm.ED25519;
						offset += 2;
						return;
					case jhjqd.awzln:
					default:
						throw new TlsException(mdqmh.uempx, "Unsupported algorithm.");
				}

				parameters = new SignatureParameters { HashAlgorithm = hashingAlgorithm, PaddingScheme = SignaturePaddingScheme.Pss };
				// RSA-PSS carries its real hash in the parameters, so the plain hash output is
				// Unsupported and must not be used for PKCS#1 signing.
				hashAlgorithm = SignatureHashAlgorithm.Unsupported;
				keyAlgorithm = KeyAlgorithm.RSA;
				offset += 2;
				return;
			}

			switch ((eemix)hash)
			{
				case eemix.zxsnj:
					throw new TlsException(mdqmh.uempx, "Unexpected algorithm.");
				case eemix.bafeo:
					hashAlgorithm = SignatureHashAlgorithm.SHA1;
					break;
				case eemix.vddys:
					hashAlgorithm = SignatureHashAlgorithm.SHA256;
					break;
				case eemix.csnqt:
					hashAlgorithm = SignatureHashAlgorithm.SHA384;
					break;
				case eemix.phxwo:
					hashAlgorithm = SignatureHashAlgorithm.SHA512;
					break;
				default:
					throw new TlsException(mdqmh.uempx, "Unsupported algorithm.");
			}

			switch ((tzcbz)data[offset + 1])
			{
				case tzcbz.tqdrk:
					keyAlgorithm = KeyAlgorithm.RSA;
					break;
				case tzcbz.aewbc:
					keyAlgorithm = KeyAlgorithm.DSA;
					break;
				case tzcbz.fjkiv:
					keyAlgorithm = KeyAlgorithm.ECDsa;
					break;
				default:
					throw new TlsException(mdqmh.uempx, "Unsupported algorithm.");
			}

			// The offset moves only on success. A thrown exception leaves it pointing at the
			// failed code.
			offset += 2;
		}

		/// <summary>
		/// Reads the signature that closes a message, from i to the end of the message: from TLS 1.2
		/// on led by its two-byte algorithm code (kept as received; gqobv checks that it names a
		/// known pair), then the signature with a two-byte length, which must fill the rest exactly.
		/// </summary>
		protected static void ReadSignature(byte[] data, int i, int end, TlsProtocol protocol, string messageName, out byte[] algorithmCode, out byte[] signature)
		{
			algorithmCode = null;
			if (protocol >= TlsProtocol.TLS12)
			{
				if (end < i + 2)
					throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", messageName));

				algorithmCode = new byte[] { data[i], data[i + 1] };
				SignatureHashAlgorithm? hash;
				KeyAlgorithm? key;
				SignatureParameters parameters;
				gqobv(data, ref i, out hash, out key, out parameters);
			}

			if (end < i + 2)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", messageName));

			int count = (data[i] << 8) | data[i + 1];
			i += 2;
			if (end != i + count)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", messageName));

			signature = new byte[count];
			System.Array.Copy(data, i, signature, 0, count);
		}

		/// <summary>
		/// Encodes an algorithm combination to an array of bytes.
		/// </summary>
		/// <param name="hashAlgorithm">The Hashing algorithm.</param>
		/// <param name="keyAlgorithm">The Key algorithm.</param>
		/// <param name="buffer">An array of bytes to encode into.</param>
		/// <param name="offset">An array element to start the encoding at.</param>
		protected static void fwqtv(SignatureHashAlgorithm hashAlgorithm, KeyAlgorithm keyAlgorithm, byte[] buffer, ref int offset)
		{
			// Ed25519 ignores the hash argument and always writes the single code 0x0807, the same
			// value the reader and the support check match.
			if (keyAlgorithm == KeyAlgorithm.ED25519)
			{
				const int ed25519 = 0x0807;
				buffer[offset++] = (byte)((ed25519 >> 8) & 0xff);
				buffer[offset++] = (byte)(ed25519 & 0xff);
				return;
			}

			eemix hash;
			switch (hashAlgorithm)
			{
				case SignatureHashAlgorithm.MD5:
				case SignatureHashAlgorithm.MD4:
					throw new TlsException(mdqmh.uempx, "Unexpected algorithm.");
				case SignatureHashAlgorithm.SHA1:
					hash = eemix.bafeo;
					break;
				case SignatureHashAlgorithm.SHA256:
					hash = eemix.vddys;
					break;
				case SignatureHashAlgorithm.SHA384:
					hash = eemix.csnqt;
					break;
				case SignatureHashAlgorithm.SHA512:
					hash = eemix.phxwo;
					break;
				default:
					throw new TlsException(mdqmh.uempx, "Unexpected algorithm.");
			}

			// The hash byte is written before the key is validated, so an unsupported key still
			// writes one byte and moves the offset by one before throwing.
			buffer[offset] = (byte)hash;
			offset++;

			tzcbz key;
			switch (keyAlgorithm)
			{
				case KeyAlgorithm.RSA:
					key = tzcbz.tqdrk;
					break;
				case KeyAlgorithm.DSA:
					key = tzcbz.aewbc;
					break;
				case KeyAlgorithm.ECDsa:
					key = tzcbz.fjkiv;
					break;
				default:
					throw new TlsException(mdqmh.uempx, "Unexpected algorithm.");
			}

			buffer[offset] = (byte)key;
			offset++;
		}

		/// <summary>
		/// Chooses a default signing combination.
		/// </summary>
		/// <param name="supported">The list of supported combinations, or an empty array if none.</param>
		/// <param name="keyAlgorithm">The required key algorithm.</param>
		/// <param name="preferred">The preferred hashing algorithm, or <see cref="SignatureHashAlgorithm.Unsupported"/>.</param>
		/// <returns>The selected hashing algorithm, or <see cref="SignatureHashAlgorithm.Unsupported"/> if none matches.</returns>
		internal static SignatureHashAlgorithm onqsd(twqcv<byte> supported, KeyAlgorithm keyAlgorithm, SignatureHashAlgorithm preferred)
		{
			// The preferred hash is tried first. After that, the fallback order is SHA256, SHA384,
			// SHA512 and then SHA1, so SHA1 is chosen only when nothing stronger matches.
			if (preferred != SignatureHashAlgorithm.Unsupported && whvoa(supported, keyAlgorithm, preferred))
				return preferred;

			if (whvoa(supported, keyAlgorithm, SignatureHashAlgorithm.SHA256))
				return SignatureHashAlgorithm.SHA256;
			if (whvoa(supported, keyAlgorithm, SignatureHashAlgorithm.SHA384))
				return SignatureHashAlgorithm.SHA384;
			if (whvoa(supported, keyAlgorithm, SignatureHashAlgorithm.SHA512))
				return SignatureHashAlgorithm.SHA512;
			if (whvoa(supported, keyAlgorithm, SignatureHashAlgorithm.SHA1))
				return SignatureHashAlgorithm.SHA1;

			// No compatible combination in the supported list.
			return SignatureHashAlgorithm.Unsupported;
		}

		/// <summary>
		/// Tests if the given combination is supported with PKCS#1v1.5 padding.
		/// </summary>
		/// <param name="supported">The supported list.</param>
		/// <param name="keyAlgorithm">The required key algorithm.</param>
		/// <param name="hashAlgorithm">The required hashing algorithm.</param>
		/// <returns>True if supported.</returns>
		internal static bool whvoa(twqcv<byte> supported, KeyAlgorithm keyAlgorithm, SignatureHashAlgorithm? hashAlgorithm)
		{
			return hgmoj(supported, keyAlgorithm, hashAlgorithm, SignaturePaddingScheme.Default);
		}

		/// <summary>
		/// Tests if the given combination is supported by a given array of supported algorithms.
		/// </summary>
		/// <param name="supported">The supported list.</param>
		/// <param name="keyAlgorithm">The required key algorithm.</param>
		/// <param name="hashAlgorithm">The required hashing algorithm.</param>
		/// <param name="paddingScheme">The signature padding scheme.</param>
		/// <returns>True if supported.</returns>
		internal static bool hgmoj(twqcv<byte> supported, KeyAlgorithm keyAlgorithm, SignatureHashAlgorithm? hashAlgorithm, SignaturePaddingScheme paddingScheme)
		{
			// An undefined list is accepted as "everything". This differs from a defined list that
			// is empty, which matches nothing.
			if (supported.uvgli)
			{
				// Undefined list means all supported.
				return true;
			}

			if (paddingScheme == SignaturePaddingScheme.Pss)
			{
				if (keyAlgorithm != KeyAlgorithm.RSA)
				{
					// Only RSA
					return false;
				}

				jhjqd scheme;
				switch (hashAlgorithm)
				{
					case SignatureHashAlgorithm.SHA256:
						scheme = jhjqd.uskgw;
						break;
					case SignatureHashAlgorithm.SHA384:
						scheme = jhjqd.uykmj;
						break;
					case SignatureHashAlgorithm.SHA512:
						scheme = jhjqd.vlwul;
						break;
					default:
						// No hashing algorithm.
						return false;
				}

				// The scan starts at index 2 because the first two bytes hold the list's length
				// prefix. Entries are two bytes each.
				for (var i = 2; i < supported.Length; i += 2)
				{
					if ((ushort)((supported[i] << 8) | supported[i + 1]) == (ushort)scheme)
						return true;
				}
			}
			else
			{
				// Check all supported algorithms.
				for (var i = 2; i < supported.Length; i += 2)
				{
					// Entries with a hash byte that is not listed here fall through to the default
					// case and are skipped.
					switch ((eemix)supported[i])
					{
						case eemix.bafeo:
							if (hashAlgorithm != SignatureHashAlgorithm.SHA1)
								continue;
							break;

						case eemix.vddys:
							if (hashAlgorithm != SignatureHashAlgorithm.SHA256)
								continue;
							break;

						case eemix.csnqt:
							if (hashAlgorithm != SignatureHashAlgorithm.SHA384)
								continue;
							break;

						case eemix.phxwo:
							if (hashAlgorithm != SignatureHashAlgorithm.SHA512)
								continue;
							break;

						// Ed25519 matches only the exact code 0x0807 paired with an ED25519 key,
						// SHA512 and default padding. It then returns at once, without the
						// key-byte check below.
						case (eemix)IntrinsicHashAlgorithm: // Ed25519
							if (((ushort)((supported[i] << 8) | supported[i + 1]) != 0x0807) || (paddingScheme != SignaturePaddingScheme.Default) || (keyAlgorithm != KeyAlgorithm.ED25519) || (hashAlgorithm != SignatureHashAlgorithm.SHA512))
								continue;
							return true;

						default:
							continue;
					}

					// The hash byte matched, so the second byte must now name the required key
					// type.
					switch ((tzcbz)supported[i + 1])
					{
						case tzcbz.tqdrk:
							if (keyAlgorithm != KeyAlgorithm.RSA)
								continue;
							break;

						case tzcbz.aewbc:
							if (keyAlgorithm != KeyAlgorithm.DSA)
								continue;
							break;

						case tzcbz.fjkiv:
							if (keyAlgorithm != KeyAlgorithm.ECDsa)
								continue;
							break;

						default:
							continue;
					}

					// Matched.
					return true;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Represents TLS message with extension(s).
	/// </summary>
	internal abstract class TlsMessageWithExtensions : TlsHandshakeMessage
	{
		/// <summary>
		/// This holds the raw extensions block: a sequence of 2-byte type, 2-byte length and value.
		/// It is null when the message has no extensions.
		/// </summary>
		protected byte[] qevqj;

		public TlsMessageWithExtensions(nuqfi type) : base(type)
		{
		}

		public byte[] hbbnp => qevqj;

		/// <summary>
		/// Reads the start both hello messages share, from i: the version, the 32-byte random and
		/// the session ID (at most 32 bytes), which must leave at least after bytes before end.
		/// Returns the position after the session ID.
		/// </summary>
		protected static int ReadHelloStart(byte[] data, int i, int end, int after, string messageName, out ushort version, out byte[] random, out byte[] sessionId)
		{
			if (end < i + 2 + 32 + 1)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", messageName));

			version = (ushort)((data[i] << 8) | data[i + 1]);
			i += 2;
			random = new byte[32];
			System.Array.Copy(data, i, random, 0, 32);
			i += 32;

			int count = data[i];
			i++;
			if (count > 32 || end < i + count + after)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", messageName));

			sessionId = new byte[count];
			System.Array.Copy(data, i, sessionId, 0, count);
			return i + count;
		}

		/// <summary>
		/// Writes the start both hello messages share at offset: the version, the 32-byte random and
		/// the session ID with its one-byte length. Returns the position after the session ID.
		/// </summary>
		protected static int WriteHelloStart(byte[] buffer, int offset, ushort version, byte[] random, byte[] sessionId)
		{
			buffer[offset] = (byte)(version >> 8);
			buffer[offset + 1] = (byte)(version & 0xff);
			offset += 2;
			System.Array.Copy(random, 0, buffer, offset, 32);
			offset += 32;
			buffer[offset] = (byte)sessionId.Length;
			System.Array.Copy(sessionId, 0, buffer, offset + 1, sessionId.Length);
			return offset + 1 + sessionId.Length;
		}

		/// <summary>
		/// Reads the optional extensions block that closes a hello message, from i to the end of
		/// the message: nothing left means no extensions, otherwise a two-byte length that must
		/// cover the rest exactly. The block is kept in qevqj without that length.
		/// </summary>
		protected void ReadExtensions(byte[] data, int i, int end, string messageName)
		{
			if (i == end)
				return;

			if (end < i + 2 || end != i + 2 + (data[i] << 8) + data[i + 1])
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", messageName));

			qevqj = new byte[end - i - 2];
			System.Array.Copy(data, i + 2, qevqj, 0, qevqj.Length);
		}

		/// <summary>
		/// The size of the extensions block as written: nothing when there are none.
		/// </summary>
		protected int ExtensionsSize => qevqj == null ? 0 : 2 + qevqj.Length;

		/// <summary>
		/// Writes the extensions block at offset, with its two-byte length, if there is one.
		/// </summary>
		protected void WriteExtensions(byte[] buffer, int offset)
		{
			if (qevqj == null)
				return;

			buffer[offset] = (byte)((qevqj.Length >> 8) & 0xff);
			buffer[offset + 1] = (byte)(qevqj.Length & 0xff);
			System.Array.Copy(qevqj, 0, buffer, offset + 2, qevqj.Length);
		}

		/// <summary>
		/// Gets encoded lists of supported compression algorithms according to extension type.
		/// </summary>
		/// <returns>An empty array if the type is not found; otherwise a list of supported algorithms.</returns>
		public twqcv<byte> jmbyh()
		{
			var list = lbnwe(uxwrl.uijal);
			if (list.uvgli)
			{
				return list;
			}

			// The list must have an even length, and its 2-byte prefix must equal the remaining
			// bytes. For example, the prefix 00 04 requires a total of 6 bytes.
			if (((list.Length & 1) != 0) || (((list[0] << 8) + list[1] + 2) != list.Length))
				throw new TlsException(mdqmh.gcsto, "Invalid extension data.");

			return list;
		}

		/// <summary>
		/// Gets an encoded value of an extension.
		/// </summary>
		/// <param name="extensionType">The extension type.</param>
		/// <param name="includeType">True to include extension type code in the data.</param>
		/// <returns>An empty array if the type is not found; otherwise the encoded extension value or the whole extension value if <paramref name="includeType"/> is set.</returns>
		public twqcv<byte> lbnwe(uxwrl extensionType, bool includeType = false)
		{
			if (qevqj == null)
			{
				return twqcv<byte>.nmkwy;
			}

			var reader = new ddacc(qevqj);
			// The scan stops once fewer than two bytes remain, so a trailing single byte is never
			// read as a type.
			var end = reader.eyniv - 1;
			while (reader.aqqzp < end)
			{
				var type = reader.iefhy();
				var typeBytes = twqcv<byte>.nmkwy;
				if (includeType)
				{
					// The position is rewound over the type just read, so the two type bytes are
					// copied and the length is read next.
					reader.aqqzp -= 2;
					typeBytes = eyczm.qvniw(reader.lwyaf(2));
				}

				var length = reader.iefhy();
				if (type == (int)extensionType)
				{
					var value = reader.lwyaf(length);

					if (!includeType)
					{
						return (twqcv<byte>)value;
					}

					// With includeType set, the result is the 2-byte type code taken from the
					// header followed by the extension value.
					return typeBytes.gjxut(eyczm.qvniw(value));
				}
				else
				{
					// Skip data.
					reader.mbtyp(length);
				}
			}

			return twqcv<byte>.nmkwy;
		}
	}
}
