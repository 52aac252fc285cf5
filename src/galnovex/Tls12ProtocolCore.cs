/*
 * The TLS 1.0-1.2 protocol core of the legacy socket (mbbuk). It runs the record layer over the
 * plain channel (AES-GCM records through hsxuo/qurok, ChaCha20-Poly1305 through czgkq/qzyna,
 * AES-CBC with HMAC through kbidp/qpull) and the handshake of either role, each received message
 * read through TlsHandshakeMessage.hpqpq and each sent one written by its message class. The server runs ECDHE
 * on a NIST curve, DHE on the EphemeralDiffieHellmanParameters group (RFC 7919's 2048-bit group
 * by default) and RSA key exchange, signing with the RSA or ECDSA key of the server certificate
 * (MD5SHA1 for RSA before TLS 1.2); the client runs ECDHE. The chains and the ALPN protocol are
 * what the owner's provider and its ClientHelloReceived handler choose; client certificates go
 * under the certificate policy and request handler; extended master secret, renegotiation_info
 * and the fallback SCSV. Then application data both ways and close_notify. The server keeps its
 * sessions in the session cache (TlsParameters.pwwmw) and resumes one by its session id
 * (abbreviated handshake); the client does not offer sessions. A secured server connection
 * renegotiates on request (RFC 5746): a HelloRequest under the current keys, then a new handshake
 * over the protected records under renegotiation_info, the client's application data that comes
 * before its ClientHello kept for the reader; a client that did not signal secure renegotiation
 * is not asked. A renegotiation
 * the peer starts (a ClientHello to the server, a HelloRequest to the client, which does not
 * renegotiate) is refused with a no_renegotiation warning, and the connection goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class Tls12ProtocolCore : tkzyw
	{
		private const int MaxFragment = 16384;

		private const byte ContentChangeCipherSpec = 20;
		private const byte ContentAlert = 21;
		private const byte ContentHandshake = 22;
		private const byte ContentApplicationData = 23;

		private const int ExtServerName = 0;
		private const int ExtSupportedGroups = 10;
		private const int ExtPointFormats = 11;
		private const int ExtSignatureAlgorithms = 13;
		private const int ExtAlpn = 16;
		private const int ExtExtendedMasterSecret = 23;
		private const int ExtRenegotiationInfo = 0xff01;

		private const ushort EmptyRenegotiationInfoScsv = 0x00ff;
		private const ushort FallbackScsv = 0x5600;
		private const int InappropriateFallback = 86;

		/// <summary>
		/// A cipher suite this core can run: wire code, public flag, AES key size, the TLS 1.2 PRF
		/// hash, whether the server certificate signs with ECDSA (otherwise RSA), and for CBC
		/// suites the record MAC hash and its size (MacSize 0 means AES-GCM, TLS 1.2 only, or
		/// ChaCha20-Poly1305 when ChaCha is set: RFC 7905, a 32-byte key, TLS 1.2 only).
		/// </summary>
		private sealed class Suite
		{
			public ushort Code;
			public TlsCipherSuite Flag;
			public string Name;
			public int KeySize;
			public SignatureHashAlgorithm PrfHash;
			public bool Ecdsa;
			public HashingAlgorithmId MacHash;
			public int MacSize;
			public bool ChaCha;
			public TlsKeyExchangeAlgorithm KeyExchange = TlsKeyExchangeAlgorithm.ECDHE;

			/// <summary>
			/// A suite of another key exchange than ECDHE, signed (DHE) or decrypted (RSA) with the
			/// RSA key of the server certificate.
			/// </summary>
			public Suite(TlsKeyExchangeAlgorithm keyExchange, ushort code, TlsCipherSuite flag, int keySize, SignatureHashAlgorithm prfHash, HashingAlgorithmId macHash, int macSize, bool chaCha = false)
				: this(code, flag, keySize, prfHash, false, macHash, macSize, chaCha)
			{
				KeyExchange = keyExchange;
			}

			public Suite(ushort code, TlsCipherSuite flag, int keySize, SignatureHashAlgorithm prfHash, bool ecdsa, HashingAlgorithmId macHash, int macSize)
			{
				Code = code;
				Flag = flag;
				Name = flag.ToString();
				KeySize = keySize;
				PrfHash = prfHash;
				Ecdsa = ecdsa;
				MacHash = macHash;
				MacSize = macSize;
			}

			/// <summary>
			/// A suite whose records are ChaCha20-Poly1305 when chaCha is set (then macSize is 0).
			/// </summary>
			public Suite(ushort code, TlsCipherSuite flag, int keySize, SignatureHashAlgorithm prfHash, bool ecdsa, HashingAlgorithmId macHash, int macSize, bool chaCha)
				: this(code, flag, keySize, prfHash, ecdsa, macHash, macSize)
			{
				ChaCha = chaCha;
			}

			public bool Cbc => MacSize != 0;

			/// <summary>
			/// GCM suites and CBC suites with a SHA-2 MAC exist from TLS 1.2 on.
			/// </summary>
			public bool Tls12Only => MacSize != 20;
		}

		private static readonly Suite[] Suites = new Suite[]
		{
			new Suite(0xc02b, TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_GCM_SHA256, 16, SignatureHashAlgorithm.SHA256, true, HashingAlgorithmId.SHA256, 0),
			new Suite(0xc02c, TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_GCM_SHA384, 32, SignatureHashAlgorithm.SHA384, true, HashingAlgorithmId.SHA384, 0),
			new Suite(0xc02f, TlsCipherSuite.ECDHE_RSA_WITH_AES_128_GCM_SHA256, 16, SignatureHashAlgorithm.SHA256, false, HashingAlgorithmId.SHA256, 0),
			new Suite(0xc030, TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384, 32, SignatureHashAlgorithm.SHA384, false, HashingAlgorithmId.SHA384, 0),
			new Suite(0xc009, TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA, 16, SignatureHashAlgorithm.SHA256, true, HashingAlgorithmId.SHA1, 20),
			new Suite(0xc00a, TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA, 32, SignatureHashAlgorithm.SHA256, true, HashingAlgorithmId.SHA1, 20),
			new Suite(0xc013, TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA, 16, SignatureHashAlgorithm.SHA256, false, HashingAlgorithmId.SHA1, 20),
			new Suite(0xc014, TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA, 32, SignatureHashAlgorithm.SHA256, false, HashingAlgorithmId.SHA1, 20),
			new Suite(0xc023, TlsCipherSuite.ECDHE_ECDSA_WITH_AES_128_CBC_SHA256, 16, SignatureHashAlgorithm.SHA256, true, HashingAlgorithmId.SHA256, 32),
			new Suite(0xc024, TlsCipherSuite.ECDHE_ECDSA_WITH_AES_256_CBC_SHA384, 32, SignatureHashAlgorithm.SHA384, true, HashingAlgorithmId.SHA384, 48),
			new Suite(0xc027, TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256, 16, SignatureHashAlgorithm.SHA256, false, HashingAlgorithmId.SHA256, 32),
			new Suite(0xc028, TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384, 32, SignatureHashAlgorithm.SHA384, false, HashingAlgorithmId.SHA384, 48),
			new Suite(0xcca8, TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256, 32, SignatureHashAlgorithm.SHA256, false, HashingAlgorithmId.SHA256, 0, true),
			new Suite(0xcca9, TlsCipherSuite.ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256, 32, SignatureHashAlgorithm.SHA256, true, HashingAlgorithmId.SHA256, 0, true),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0x009e, TlsCipherSuite.DHE_RSA_WITH_AES_128_GCM_SHA256, 16, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 0),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0x009f, TlsCipherSuite.DHE_RSA_WITH_AES_256_GCM_SHA384, 32, SignatureHashAlgorithm.SHA384, HashingAlgorithmId.SHA384, 0),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0x0033, TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA, 16, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA1, 20),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0x0039, TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA, 32, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA1, 20),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0x0067, TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256, 16, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 32),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0x006b, TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256, 32, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 32),
			new Suite(TlsKeyExchangeAlgorithm.DHE, 0xccaa, TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256, 32, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 0, true),
			new Suite(TlsKeyExchangeAlgorithm.RSA, 0x009c, TlsCipherSuite.RSA_WITH_AES_128_GCM_SHA256, 16, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 0),
			new Suite(TlsKeyExchangeAlgorithm.RSA, 0x009d, TlsCipherSuite.RSA_WITH_AES_256_GCM_SHA384, 32, SignatureHashAlgorithm.SHA384, HashingAlgorithmId.SHA384, 0),
			new Suite(TlsKeyExchangeAlgorithm.RSA, 0x002f, TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA, 16, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA1, 20),
			new Suite(TlsKeyExchangeAlgorithm.RSA, 0x0035, TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA, 32, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA1, 20),
			new Suite(TlsKeyExchangeAlgorithm.RSA, 0x003c, TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256, 16, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 32),
			new Suite(TlsKeyExchangeAlgorithm.RSA, 0x003d, TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256, 32, SignatureHashAlgorithm.SHA256, HashingAlgorithmId.SHA256, 32),
		};

		private readonly mbbuk owner;
		private readonly kgcaa channel;
		private readonly TlsParameters parameters;
		private readonly string hostName;

		private readonly SemaphoreSlim receiveLock = new SemaphoreSlim(1, 1);
		private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

		// Raw bytes read from the channel and not yet taken as records.
		private byte[] rawBuffer = new byte[5 + MaxFragment + 2048];
		private int rawStart;
		private int rawEnd;
		private bool rawClosed;

		// Decrypted application data not yet read.
		private byte[] plainBuffer = new byte[0];
		private int plainStart;
		private int plainEnd;

		// Handshake bytes received but not yet taken as whole messages.
		private readonly MemoryStream handshakeInput = new MemoryStream();
		private readonly MemoryStream transcript = new MemoryStream();

		private efuzd readProtection;
		private efuzd writeProtection;
		private ushort recordVersion = (ushort)TlsProtocol.TLS10;

		// tvlby before the handshake, prfpy during it, jcemq while records can be read, pozxa once
		// reading has ended (close_notify, end of stream, failure or close).
		private ofsrs state = ofsrs.tvlby;
		private bool secured;
		private bool failed;
		private bool closeNotifySent;

		private TlsCipher cipher = TlsCipher.okhtk;
		private TlsSession session;
		private byte[] sessionId;
		private byte[] tlsUnique;
		// The client's and the server's Finished verify data of the last handshake, and whether the
		// client signalled secure renegotiation (RFC 5746) in its first ClientHello.
		private byte[] lastClientVerifyData;
		private byte[] lastServerVerifyData;
		private bool renegotiationSupported;
		private CertificateChain localChain;
		private CertificateChain peerChain;

		private jwpex timeouts = new jwpex(-1);
		private ILogWriter logWriter;

		public Tls12ProtocolCore(mbbuk owner, kgcaa channel, TlsParameters parameters, string hostName)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");
			if (parameters == null)
				throw new ArgumentNullException("parameters");

			this.owner = owner;
			this.channel = channel;
			this.parameters = parameters;
			this.hostName = hostName;
		}

		/// <summary>
		/// Gets or sets the timeouts shared with the socket.
		/// </summary>
		public jwpex nqbpt
		{
			get => timeouts;
			set => timeouts = value ?? new jwpex(-1);
		}

		/// <summary>
		/// Gets or sets the log writer.
		/// </summary>
		public ILogWriter ddbuc
		{
			get => logWriter;
			set => logWriter = value;
		}

		/// <summary>
		/// Gets the state of the core.
		/// </summary>
		public ofsrs qjsxx => state;

		/// <summary>
		/// Gets whether a whole record read from the network waits to be processed, so that eppwh
		/// can go on without waiting for the network.
		/// </summary>
		public bool ulxfd
		{
			get
			{
				if (state != ofsrs.jcemq || rawEnd - rawStart < 5)
					return false;
				return rawEnd - rawStart >= 5 + ((rawBuffer[rawStart + 3] << 8) | rawBuffer[rawStart + 4]);
			}
		}

		/// <summary>
		/// Gets the number of decrypted bytes ready to be read.
		/// </summary>
		public int kgsyu => plainEnd - plainStart;

		/// <summary>
		/// Completes with whether the connection is still usable.
		/// </summary>
		public Task<bool> mvqkv => Task.FromResult(state == ofsrs.prfpy || state == ofsrs.jcemq);

		/// <summary>
		/// Gets the negotiated cipher.
		/// </summary>
		public TlsCipher pufgd => cipher;

		/// <summary>
		/// Gets the session ID as text, or null before the handshake.
		/// </summary>
		public string oyxzm => sessionId == null ? null : TlsSession.gfgmg(sessionId);

		/// <summary>
		/// Gets the session ID bytes (empty before the handshake).
		/// </summary>
		public byte[] djfui => sessionId ?? new byte[0];

		/// <summary>
		/// Gets the tls-unique channel binding (the first Finished verify data of the handshake).
		/// </summary>
		public byte[] nzkjw => tlsUnique == null ? null : (byte[])tlsUnique.Clone();

		/// <summary>
		/// Gets the peer's authentication method: the key algorithm of its certificate, or null when
		/// the peer did not authenticate.
		/// </summary>
		public string usnqi
		{
			get
			{
				if (peerChain == null || peerChain.LeafCertificate == null)
					return null;
				return peerChain.LeafCertificate.KeyAlgorithm.ToString();
			}
		}

		/// <summary>
		/// Gets the peer's certificate chain, or null.
		/// </summary>
		public CertificateChain lkkyo => peerChain;

		/// <summary>
		/// Gets the local certificate chain, or null.
		/// </summary>
		public CertificateChain dkcvc => localChain;

		/// <summary>
		/// Returns the current session, or null before the handshake completes.
		/// </summary>
		public TlsSession rtfcl() => session;

		/// <summary>
		/// Shuts down the connection in the given direction; sending ends with close_notify.
		/// </summary>
		public Func<SocketShutdown, Task> siepk => ShutdownAsync;

		/// <summary>
		/// Shuts down the sending direction.
		/// </summary>
		public Func<Task> mellx => () => ShutdownAsync(SocketShutdown.Send);

		public string necah => "Tls12ProtocolCore";

		/// <summary>
		/// Completes with the number of decrypted bytes ready, after opening the whole records
		/// already read (without waiting for the network, and only when no receive is running).
		/// </summary>
		public async Task<int> duapl()
		{
			if (kgsyu == 0 && ulxfd && receiveLock.Wait(0))
			{
				try
				{
					while (kgsyu == 0 && ulxfd)
						await ProcessRecordGuardedAsync().ConfigureAwait(false);
				}
				finally
				{
					receiveLock.Release();
				}
			}
			return kgsyu;
		}

		/// <summary>
		/// Runs the handshake: the first one of either role, or on a secured server connection a
		/// renegotiation that starts with a HelloRequest.
		/// </summary>
		public Task eenxv()
		{
			if (state != ofsrs.tvlby)
				return RenegotiateAsync();

			if (parameters.Entity == TlsConnectionEnd.Server)
				return RunHandshakeAsync(ServerHandshakeAsync);
			return RunHandshakeAsync(ClientHandshakeAsync);
		}

		/// <summary>
		/// Processes one record from the network (reading it if needed).
		/// </summary>
		public async Task eppwh()
		{
			await receiveLock.WaitAsync().ConfigureAwait(false);
			try
			{
				if (state != ofsrs.jcemq)
					return;
				await ProcessRecordGuardedAsync().ConfigureAwait(false);
			}
			finally
			{
				receiveLock.Release();
			}
		}

		/// <summary>
		/// Receives decrypted data; 0 once the peer has closed. With peek the data stays buffered.
		/// </summary>
		public async Task<int> hnncx(byte[] buffer, int offset, int count, bool peek)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0 || count < 0 || offset + count > buffer.Length)
				throw new ArgumentOutOfRangeException("count");

			await receiveLock.WaitAsync().ConfigureAwait(false);
			try
			{
				while (kgsyu == 0)
				{
					if (state != ofsrs.jcemq)
					{
						if (failed)
							throw new TlsException("The TLS connection has failed.");
						return 0;
					}
					await ProcessRecordGuardedAsync().ConfigureAwait(false);
				}

				int n = Math.Min(count, kgsyu);
				Array.Copy(plainBuffer, plainStart, buffer, offset, n);
				if (!peek)
					plainStart += n;
				return n;
			}
			finally
			{
				receiveLock.Release();
			}
		}

		/// <summary>
		/// Sends application data.
		/// </summary>
		public async Task akdah(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (!secured || failed || closeNotifySent)
				throw new TlsException("Cannot send data: the TLS connection is not open.");

			await sendLock.WaitAsync().ConfigureAwait(false);
			try
			{
				while (count > 0)
				{
					int n = Math.Min(count, MaxFragment);
					await WriteRecordAsync(ContentApplicationData, buffer, offset, n).ConfigureAwait(false);
					offset += n;
					count -= n;
				}
			}
			finally
			{
				sendLock.Release();
			}
		}

		/// <summary>
		/// Closes the TLS connection (close_notify) and disposes the channel.
		/// </summary>
		public async Task ahigx()
		{
			try
			{
				await SendCloseNotifyAsync().ConfigureAwait(false);
			}
			catch (Exception)
			{
				// The channel may already be gone; closing goes on.
			}

			state = ofsrs.pozxa;
			DisposeProtection();
			await channel.DisposeAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// Ends TLS on the connection: close_notify both ways, then the channel is plain again.
		/// </summary>
		public async Task zvzgq()
		{
			await SendCloseNotifyAsync().ConfigureAwait(false);

			await receiveLock.WaitAsync().ConfigureAwait(false);
			try
			{
				while (state == ofsrs.jcemq)
					await ProcessRecordGuardedAsync().ConfigureAwait(false);
			}
			finally
			{
				receiveLock.Release();
			}

			state = ofsrs.pozxa;
			DisposeProtection();
		}

		/// <summary>
		/// Builds the ClientHello this core offers for the given parameters: the highest enabled
		/// version up to TLS 1.2, the suites this core runs that the parameters allow, and the
		/// extensions (server name, groups, point formats, signature algorithms, extended master
		/// secret). An initial hello carries the empty renegotiation_info SCSV, a later one the
		/// renegotiation_info extension with renegotiationData. session gives the session ID to
		/// ask for, fallback adds the fallback SCSV, withoutExtensions leaves the extensions out.
		/// </summary>
		public static ClientHelloMessage njwav(TlsParameters parameters, bool initial, string serverName, TlsSession session, bool fallback, bool withoutExtensions, byte[] renegotiationData)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");

			TlsVersion versions = parameters.fnqkr();
			TlsProtocol highest;
			if ((versions & TlsVersion.TLS12) != 0)
				highest = TlsProtocol.TLS12;
			else if ((versions & TlsVersion.TLS11) != 0)
				highest = TlsProtocol.TLS11;
			else if ((versions & TlsVersion.TLS10) != 0)
				highest = TlsProtocol.TLS10;
			else
				throw new TlsException(mdqmh.zsqqm, "None of TLS 1.0, 1.1 and 1.2 is enabled in TlsParameters.Version.");

			MemoryStream body = new MemoryStream();
			WriteUInt16(body, (int)highest);
			body.Write(RandomBytes(32), 0, 32);
			byte[] id = session == null ? null : session.GetSessionId();
			if (id == null)
				id = new byte[0];
			body.WriteByte((byte)id.Length);
			body.Write(id, 0, id.Length);

			TlsCipherSuite allowed = parameters.aqszs();
			List<ushort> suites = new List<ushort>();
			foreach (Suite suite in Suites)
			{
				// The client runs ECDHE only.
				if ((allowed & suite.Flag) == 0 || suite.KeyExchange != TlsKeyExchangeAlgorithm.ECDHE)
					continue;
				if (highest != TlsProtocol.TLS12 && suite.Tls12Only)
					continue;
				suites.Add(suite.Code);
			}
			if (suites.Count == 0)
				throw new TlsException(mdqmh.wjczb, "No cipher suite that this core supports is enabled.");
			if (initial)
				suites.Add(EmptyRenegotiationInfoScsv);
			if (fallback)
				suites.Add(FallbackScsv);
			WriteUInt16(body, suites.Count * 2);
			foreach (ushort code in suites)
				WriteUInt16(body, code);
			body.WriteByte(1);
			body.WriteByte(0);

			if (!withoutExtensions)
			{
				MemoryStream ext = new MemoryStream();
				if (!string.IsNullOrEmpty(serverName))
				{
					byte[] name = System.Text.Encoding.ASCII.GetBytes(serverName);
					WriteUInt16(ext, ExtServerName);
					WriteUInt16(ext, name.Length + 5);
					WriteUInt16(ext, name.Length + 3);
					ext.WriteByte(0);
					WriteUInt16(ext, name.Length);
					ext.Write(name, 0, name.Length);
				}

				List<int> groups = new List<int>();
				TlsEllipticCurve curves = parameters.AllowedCurves;
				if ((curves & TlsEllipticCurve.NistP256) != 0)
					groups.Add(23);
				if ((curves & TlsEllipticCurve.NistP384) != 0)
					groups.Add(24);
				if ((curves & TlsEllipticCurve.NistP521) != 0)
					groups.Add(25);
				if (groups.Count == 0)
					throw new TlsException(mdqmh.wjczb, "None of the NIST curves this core supports is enabled.");
				WriteUInt16(ext, ExtSupportedGroups);
				WriteUInt16(ext, 2 + groups.Count * 2);
				WriteUInt16(ext, groups.Count * 2);
				foreach (int g in groups)
					WriteUInt16(ext, g);

				WriteUInt16(ext, ExtPointFormats);
				WriteUInt16(ext, 2);
				ext.WriteByte(1);
				ext.WriteByte(0);

				if (highest == TlsProtocol.TLS12)
				{
					WriteUInt16(ext, ExtSignatureAlgorithms);
					WriteUInt16(ext, 2 + OfferedSignatureSchemes.Length);
					WriteUInt16(ext, OfferedSignatureSchemes.Length);
					ext.Write(OfferedSignatureSchemes, 0, OfferedSignatureSchemes.Length);
				}

				if (parameters.fkxph())
				{
					WriteUInt16(ext, ExtExtendedMasterSecret);
					WriteUInt16(ext, 0);
				}

				if (!initial)
				{
					byte[] data = renegotiationData ?? new byte[0];
					WriteUInt16(ext, ExtRenegotiationInfo);
					WriteUInt16(ext, data.Length + 1);
					ext.WriteByte((byte)data.Length);
					ext.Write(data, 0, data.Length);
				}

				WriteUInt16(body, (int)ext.Length);
				body.Write(ext.ToArray(), 0, (int)ext.Length);
			}

			byte[] bytes = body.ToArray();
			byte[] message = new byte[4 + bytes.Length];
			message[0] = 1;
			message[1] = (byte)(bytes.Length >> 16);
			message[2] = (byte)(bytes.Length >> 8);
			message[3] = (byte)bytes.Length;
			Array.Copy(bytes, 0, message, 4, bytes.Length);
			return new ClientHelloMessage(message, 0, message.Length);
		}

		/// <summary>
		/// Signature schemes the client accepts: ECDSA and RSA (PKCS#1 v1.5) with SHA-256/384/512,
		/// RSA-PSS, then the SHA-1 pairs.
		/// </summary>
		private static readonly byte[] OfferedSignatureSchemes = new byte[]
		{
			4, 3, 5, 3, 6, 3, 8, 4, 8, 5, 8, 6, 4, 1, 5, 1, 6, 1, 2, 3, 2, 1,
		};

		private async Task ShutdownAsync(SocketShutdown how)
		{
			if (how == SocketShutdown.Send || how == SocketShutdown.Both)
			{
				await SendCloseNotifyAsync().ConfigureAwait(false);
				await channel.ShutdownAsync().ConfigureAwait(false);
			}
		}

		private async Task SendCloseNotifyAsync()
		{
			if (!secured || failed || closeNotifySent)
				return;

			await sendLock.WaitAsync().ConfigureAwait(false);
			try
			{
				if (closeNotifySent)
					return;
				closeNotifySent = true;
				await WriteRecordAsync(ContentAlert, new byte[] { 1, (byte)mdqmh.hetgj }, 0, 2).ConfigureAwait(false);
				Log(LogLevel.Debug, "Alert:CloseNotify was sent.");
			}
			finally
			{
				sendLock.Release();
			}
		}

		private void DisposeProtection()
		{
			if (readProtection != null)
			{
				readProtection.ahrjn();
				readProtection = null;
			}
			if (writeProtection != null)
			{
				writeProtection.ahrjn();
				writeProtection = null;
			}
		}

		#region Handshake

		private async Task RunHandshakeAsync(Func<Task> handshake)
		{
			state = ofsrs.prfpy;
			owner?.wdlav(TlsDebugEventType.Negotiating, kbwtl.uhspd, dczey.pxbpq);
			try
			{
				await handshake().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				state = ofsrs.pozxa;
				failed = true;
				TlsException tex = ex as TlsException;
				mdqmh alert = mdqmh.uempx;
				int code;
				if (tex != null && tex.ProtocolCode != null && int.TryParse(tex.ProtocolCode, out code))
					alert = (mdqmh)code;

				if (!(ex is TlsAlertReceived))
				{
					try
					{
						await WriteRecordAsync(ContentAlert, new byte[] { 2, (byte)alert }, 0, 2).ConfigureAwait(false);
					}
					catch (Exception)
					{
						// The alert is best effort.
					}
				}

				DisposeProtection();
				try
				{
					await channel.DisposeAsync().ConfigureAwait(false);
				}
				catch (Exception)
				{
				}

				Log(LogLevel.Info, "Handshake failed: " + ex.Message);
				if (ex is TlsAlertReceived)
					throw ((TlsAlertReceived)ex).Exception;
				if (tex != null || ex is TimeoutException)
					throw;
				throw new TlsException(mdqmh.uempx, ex);
			}
		}

		private async Task ServerHandshakeAsync()
		{
			TlsVersion versions = parameters.fnqkr();
			if ((versions & (TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12)) == 0)
				throw new TlsException(mdqmh.zsqqm, TlsMessages.ProtocolVersionNotAllowed);

			// ClientHello.
			ClientHelloMessage clientHello = await ReadMessageAsync<ClientHelloMessage>(TlsProtocol.None, "ClientHello").ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.ClientHello, kbwtl.uhspd, dczey.pxbpq);

			// The version: the highest one both sides support.
			int clientVersion = clientHello.Version;
			TlsProtocol protocol;
			if (clientVersion >= (int)TlsProtocol.TLS12 && (versions & TlsVersion.TLS12) != 0)
				protocol = TlsProtocol.TLS12;
			else if (clientVersion >= (int)TlsProtocol.TLS11 && (versions & TlsVersion.TLS11) != 0)
				protocol = TlsProtocol.TLS11;
			else if (clientVersion >= (int)TlsProtocol.TLS10 && (versions & TlsVersion.TLS10) != 0)
				protocol = TlsProtocol.TLS10;
			else
				throw new TlsException(mdqmh.zsqqm, TlsMessages.ClientVersionNotEnabled);
			bool tls12 = protocol == TlsProtocol.TLS12;

			Dictionary<int, byte[]> extensions = ParseExtensions(clientHello.hbbnp);
			twqcv<ushort> offered = clientHello.wonuf();

			// A client retrying with a lower version than this server supports was downgraded.
			TlsProtocol highest = (versions & TlsVersion.TLS12) != 0 ? TlsProtocol.TLS12 : (versions & TlsVersion.TLS11) != 0 ? TlsProtocol.TLS11 : TlsProtocol.TLS10;
			for (int i = 0; i < offered.Length; i++)
			{
				if (offered[i] == FallbackScsv && protocol < highest)
					throw new TlsException(fsdzm.hqmvl, (mdqmh)InappropriateFallback, "The client fell back to a lower protocol version than the server supports.", null);
			}

			bool secureRenegotiation = ReadRenegotiationInfo(extensions, offered);

			bool extendedMasterSecret = extensions.ContainsKey(ExtExtendedMasterSecret) && parameters.fkxph();

			Suite resumedSuite;
			TlsSession resumed = FindResumableSession(clientHello.qifwj, protocol, offered, extendedMasterSecret, out resumedSuite);

			// The requested name and the offered protocols go to the owner's provider (poxhi: the
			// parameters' chains as the default, then yktrf, which raises ClientHelloReceived); its
			// chains and protocol are the ones used, as in the TLS 1.3 core. A resumed session
			// keeps its chain, but the protocol is chosen anew (RFC 7301, 3.1).
			string[] protocols = ParseAlpn(extensions);
			nelnu choice = new nelnu(ParseServerName(extensions), protocols, resumed == null);
			new poxhi(parameters).yqzwt(choice);
			string alpn = protocols.Length > 0 ? choice.sedhr : null;

			if (resumed != null)
			{
				await ResumeServerSessionAsync(resumed, resumedSuite, protocol, clientHello.texae, secureRenegotiation, extensions.ContainsKey(ExtPointFormats), alpn).ConfigureAwait(false);
				return;
			}

			// The group for ECDHE suites: the first NIST curve the client lists that is allowed.
			int group = ChooseGroup(extensions);

			// The suite and certificate: the client's order of preference.
			TlsCipherSuite allowed = parameters.aqszs();
			CertificateChain[] chains = choice.hgcdn.ladlc() ?? new CertificateChain[0];
			Suite suite = null;
			CertificateChain chain = null;
			for (int i = 0; i < offered.Length && suite == null; i++)
			{
				foreach (Suite candidate in Suites)
				{
					if (candidate.Code != offered[i] || (allowed & candidate.Flag) == 0)
						continue;
					if (!tls12 && candidate.Tls12Only)
						continue;
					if (candidate.KeyExchange == TlsKeyExchangeAlgorithm.ECDHE && group == 0)
						continue;

					CertificateChain match = FindChain(chains, candidate.Ecdsa ? KeyAlgorithm.ECDsa : KeyAlgorithm.RSA);
					if (match == null)
						continue;

					suite = candidate;
					chain = match;
					break;
				}
			}
			if (suite == null)
			{
				if (chains.Length == 0)
					throw new TlsException(mdqmh.wjczb, TlsMessages.ServerCertificateNotSpecified);
				throw new TlsException(mdqmh.wjczb, TlsMessages.NoSupportedCipher);
			}

			Certificate leaf = chain.LeafCertificate;
			if (!leaf.HasPrivateKey())
				throw new TlsException(mdqmh.uempx, TlsMessages.ServerCertificateWithoutPrivateKey);

			// The signature of the key exchange: from TLS 1.2 on a scheme both sides support; before,
			// SHA-1 with ECDSA and MD5SHA1 with RSA (null here).
			byte[] signatureScheme = tls12 ? ChooseSignatureScheme(extensions, suite.Ecdsa) : suite.Ecdsa ? new byte[] { 2, 3 } : null;
			if (tls12 && signatureScheme == null)
				throw new TlsException(mdqmh.wjczb, TlsMessages.AllSignatureAlgorithmsDisabled);

			byte[] clientRandom = clientHello.texae;
			byte[] serverRandom = RandomBytes(32);
			sessionId = RandomBytes(32);
			recordVersion = (ushort)protocol;
			SignatureHashAlgorithm prfHash = tls12 ? suite.PrfHash : SignatureHashAlgorithm.MD5SHA1;

			cipher = CipherOf(suite, protocol, prfHash);

			// ServerHello and Certificate.
			MemoryStream flight = new MemoryStream();
			AppendMessage(flight, ServerHello(protocol, serverRandom, suite, secureRenegotiation, extendedMasterSecret, extensions.ContainsKey(ExtPointFormats), alpn));
			AppendMessage(flight, new CertificateMessage(chain, parameters));
			localChain = chain;

			// ServerKeyExchange for the ephemeral key exchanges: the server's share, signed over
			// both randoms and the parameters.
			ECDiffieHellman ecdhe = null;
			AsymmetricKeyAlgorithm dhe = null;
			try
			{
				byte[] keyParameters = null;
				if (suite.KeyExchange == TlsKeyExchangeAlgorithm.ECDHE)
				{
					// Named curve, then the ephemeral point.
					ecdhe = ECDiffieHellman.Create(CurveOf(group));
					byte[] point = EncodePoint(ecdhe.ExportParameters(false));
					MemoryStream ecParameters = new MemoryStream();
					ecParameters.WriteByte(3);
					WriteUInt16(ecParameters, group);
					ecParameters.WriteByte((byte)point.Length);
					ecParameters.Write(point, 0, point.Length);
					keyParameters = ecParameters.ToArray();
				}
				else if (suite.KeyExchange == TlsKeyExchangeAlgorithm.DHE)
				{
					// p, g and the server's public value, each with a two-byte length.
					dhe = new AsymmetricKeyAlgorithm();
					DiffieHellmanParameters dhGroup = EphemeralGroup();
					dhe.ImportKey(dhGroup);
					MemoryStream dhParameters = new MemoryStream();
					foreach (byte[] value in new byte[][] { dhGroup.P, dhGroup.G, aqjgp.kabbo(dhe.mkmwk(), dhGroup.P.Length) })
					{
						WriteUInt16(dhParameters, value.Length);
						dhParameters.Write(value, 0, value.Length);
					}
					keyParameters = dhParameters.ToArray();
				}
				if (keyParameters != null)
				{
					byte[] signed = Concat(clientRandom, serverRandom, keyParameters);
					byte[] signature = signatureScheme == null ? leaf.SignMD5SHA1(signed) : leaf.SignMessage(signed, SignatureParametersOf(signatureScheme));
					AppendMessage(flight, new ServerKeyExchangeMessage(keyParameters, tls12 ? signatureScheme : null, signature));
				}

				// CertificateRequest when the certificate policy asks for a client certificate.
				TlsCertificatePolicy policy = parameters.CertificatePolicy;
				CertificateRequestMessage request = null;
				if (policy == TlsCertificatePolicy.AllowClientCertificate || policy == TlsCertificatePolicy.RequireClientCertificate)
				{
					request = new CertificateRequestMessage(parameters.yhgwh(), protocol);
					AppendMessage(flight, request);
				}

				AppendMessage(flight, new ServerHelloDoneMessage());

				await WriteHandshakeFlightAsync(flight.ToArray()).ConfigureAwait(false);
				owner?.wdlav(TlsDebugEventType.ServerHello, kbwtl.vpeuk, dczey.pxbpq);
				owner?.wdlav(TlsDebugEventType.Certificate, kbwtl.vpeuk, dczey.pxbpq);
				if (keyParameters != null)
					owner?.wdlav(TlsDebugEventType.ServerKeyExchange, kbwtl.vpeuk, dczey.pxbpq);
				if (request != null)
					owner?.wdlav(TlsDebugEventType.CertificateRequest, kbwtl.vpeuk, dczey.pxbpq);
				owner?.wdlav(TlsDebugEventType.ServerHelloDone, kbwtl.vpeuk, dczey.pxbpq);

				// The client's Certificate, checked by the certificate verifier.
				if (request != null)
				{
					CertificateMessage clientCertificate = await ReadMessageAsync<CertificateMessage>(protocol, "Certificate").ConfigureAwait(false);
					owner?.wdlav(TlsDebugEventType.Certificate, kbwtl.uhspd, dczey.pxbpq);
					CertificateChain clientChain = ReadCertificateChain(clientCertificate);
					if (clientChain == null)
					{
						if (policy == TlsCertificatePolicy.RequireClientCertificate)
							throw new TlsException(mdqmh.wjczb, "The client sent no certificate, but one is required.");
					}
					else
					{
						KeyAlgorithm clientKey = clientChain.LeafCertificate.KeyAlgorithm;
						if (clientKey != KeyAlgorithm.ECDsa && clientKey != KeyAlgorithm.RSA)
							throw new TlsException(mdqmh.owjtq, TlsMessages.UnsupportedKey);
						VerifyPeerChain(clientChain, "client", null);
						peerChain = clientChain;
					}
				}

				// ClientKeyExchange.
				ClientKeyExchangeMessage keyExchange = await ReadMessageAsync<ClientKeyExchangeMessage>(protocol, "ClientKeyExchange").ConfigureAwait(false);
				owner?.wdlav(TlsDebugEventType.ClientKeyExchange, kbwtl.uhspd, dczey.pxbpq);
				byte[] preMasterSecret;
				if (ecdhe != null)
					preMasterSecret = AgreeEcdhe(ecdhe, keyExchange.Body);
				else if (dhe != null)
					preMasterSecret = AgreeDhe(dhe, keyExchange.Body);
				else
					preMasterSecret = DecryptPreMasterSecret(leaf, keyExchange.Body, clientVersion);

				byte[] masterSecret = MasterSecret(protocol, prfHash, preMasterSecret, extendedMasterSecret, clientRandom, serverRandom);

				byte[][] keys = DeriveKeys(suite, protocol, prfHash, masterSecret, clientRandom, serverRandom);

				// CertificateVerify: the client's signature over the messages so far.
				if (peerChain != null)
				{
					byte[] signedMessages = transcript.ToArray();
					CertificateVerifyMessage verify = await ReadMessageAsync<CertificateVerifyMessage>(protocol, "CertificateVerify").ConfigureAwait(false);
					owner?.wdlav(TlsDebugEventType.CertificateVerify, kbwtl.uhspd, dczey.pxbpq);
					VerifyClientSignature(request, verify, signedMessages);
				}

				// ChangeCipherSpec and Finished from the client.
				byte[] expected = Prf(prfHash, masterSecret, "client finished", TranscriptHash(prfHash), 12);
				tlsUnique = await ReadFinishedAsync(expected, suite, protocol, keys, true).ConfigureAwait(false);

				// Server ChangeCipherSpec and Finished.
				byte[] serverVerifyData = Prf(prfHash, masterSecret, "server finished", TranscriptHash(prfHash), 12);
				await SendFinishedAsync(serverVerifyData, suite, protocol, keys, false).ConfigureAwait(false);

				session = new TlsSession(sessionId, masterSecret, localChain, peerChain, extendedMasterSecret, protocol, suite.Code);
				shwau cache = parameters.pwwmw();
				if (cache != null)
					cache.heofh(sessionId, session);
			}
			finally
			{
				ecdhe?.Dispose();
				dhe?.Dispose();
			}

			MarkSecured(kbwtl.vpeuk);
		}

		/// <summary>
		/// The server's group for DHE: TlsParameters.EphemeralDiffieHellmanParameters, or where none
		/// is set the 2048-bit group of RFC 7919.
		/// </summary>
		private DiffieHellmanParameters EphemeralGroup()
		{
			DiffieHellmanParameters group = parameters.EphemeralDiffieHellmanParameters;
			if (group.P != null && group.G != null)
				return new DiffieHellmanParameters { P = group.P, G = group.G };
			return mddge.wqeyq(NamedGroup.ffdhe2048);
		}

		/// <summary>
		/// The ECDHE pre-master secret from the client's point (a one-byte length, then the point).
		/// </summary>
		private static byte[] AgreeEcdhe(ECDiffieHellman ephemeral, byte[] body)
		{
			if (body.Length < 1 || body[0] != body.Length - 1)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws(TlsMessages.InvalidMessage, "ClientKeyExchange"));
			try
			{
				return Agree(ephemeral, Slice(body, 1, body.Length - 1));
			}
			catch (CryptographicException ex)
			{
				throw new TlsException(fsdzm.hqmvl, mdqmh.jaeaq, "Invalid client key exchange point.", ex);
			}
		}

		/// <summary>
		/// The DHE pre-master secret from the client's public value (a two-byte length, then the
		/// value): the shared value with its leading zero bytes stripped (RFC 5246, 8.1.2).
		/// </summary>
		private static byte[] AgreeDhe(AsymmetricKeyAlgorithm ephemeral, byte[] body)
		{
			if (body.Length < 2 || ((body[0] << 8) | body[1]) != body.Length - 2)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws(TlsMessages.InvalidMessage, "ClientKeyExchange"));
			try
			{
				return ephemeral.ggmpp(Slice(body, 2, body.Length - 2));
			}
			catch (CryptographicException ex)
			{
				throw new TlsException(fsdzm.hqmvl, mdqmh.jaeaq, "Invalid client key exchange value.", ex);
			}
		}

		/// <summary>
		/// The RSA pre-master secret, decrypted with the server certificate's key. A secret that
		/// does not decrypt, is not 48 bytes long or does not start with the version the client
		/// offered is replaced by a random one, so that the handshake fails at Finished like any
		/// other wrong secret (RFC 5246, 7.4.7.1).
		/// </summary>
		private static byte[] DecryptPreMasterSecret(Certificate leaf, byte[] body, int clientVersion)
		{
			byte[] random = RandomBytes(48);
			random[0] = (byte)(clientVersion >> 8);
			random[1] = (byte)clientVersion;
			if (body.Length < 2 || ((body[0] << 8) | body[1]) != body.Length - 2)
				throw new TlsException(mdqmh.gcsto, vsbil.yaxws(TlsMessages.InvalidMessage, "ClientKeyExchange"));

			byte[] secret;
			try
			{
				secret = leaf.DecryptPkcs1(Slice(body, 2, body.Length - 2));
			}
			catch (CryptographicException)
			{
				return random;
			}
			if (secret.Length != 48 || secret[0] != random[0] || secret[1] != random[1])
				return random;
			return secret;
		}

		/// <summary>
		/// Checks the client's CertificateVerify: from TLS 1.2 on with a scheme the request offered
		/// that fits the key, before with SHA-1 for ECDSA and MD5SHA1 for RSA.
		/// </summary>
		private void VerifyClientSignature(CertificateRequestMessage request, CertificateVerifyMessage verify, byte[] signedMessages)
		{
			Certificate leaf = peerChain.LeafCertificate;
			bool ecdsa = leaf.KeyAlgorithm == KeyAlgorithm.ECDsa;
			bool valid;
			byte[] scheme = verify.AlgorithmCode;
			if (scheme != null)
			{
				if (Array.IndexOf(request.SignatureAlgorithms, (ushort)((scheme[0] << 8) | scheme[1])) < 0 || (scheme[1] == 3) != ecdsa || (scheme[0] == 8 && ecdsa))
					throw new TlsException(mdqmh.jaeaq, TlsMessages.UnexpectedAlgorithm);
				valid = VerifySignature(leaf, signedMessages, verify.Signature, scheme);
			}
			else if (ecdsa)
			{
				valid = VerifySignature(leaf, signedMessages, verify.Signature, new byte[] { 2, 3 });
			}
			else
			{
				valid = leaf.VerifyMD5SHA1(signedMessages, verify.Signature);
			}
			if (!valid)
				throw new TlsException(mdqmh.pslap, "The client's CertificateVerify signature is not valid.");
		}

		/// <summary>
		/// The ServerHello: version, random, session id, suite, no compression, and the
		/// renegotiation_info, extended_master_secret, ec_point_formats and ALPN answers.
		/// </summary>
		private ServerHelloMessage ServerHello(TlsProtocol protocol, byte[] serverRandom, Suite suite, bool secureRenegotiation, bool extendedMasterSecret, bool pointFormats, string alpn)
		{
			MemoryStream ext = new MemoryStream();
			if (secureRenegotiation)
			{
				byte[] info = RenegotiationInfo();
				WriteUInt16(ext, ExtRenegotiationInfo);
				WriteUInt16(ext, info.Length);
				ext.Write(info, 0, info.Length);
			}
			if (extendedMasterSecret)
			{
				WriteUInt16(ext, ExtExtendedMasterSecret);
				WriteUInt16(ext, 0);
			}
			if (pointFormats)
			{
				WriteUInt16(ext, ExtPointFormats);
				WriteUInt16(ext, 2);
				ext.WriteByte(1);
				ext.WriteByte(0);
			}
			if (alpn != null)
			{
				byte[] name = System.Text.Encoding.UTF8.GetBytes(alpn);
				WriteUInt16(ext, ExtAlpn);
				WriteUInt16(ext, name.Length + 3);
				WriteUInt16(ext, name.Length + 1);
				ext.WriteByte((byte)name.Length);
				ext.Write(name, 0, name.Length);
			}
			return new ServerHelloMessage((ushort)protocol, serverRandom, sessionId, suite.Code, ext.Length > 0 ? ext.ToArray() : null);
		}

		/// <summary>
		/// The session the client names by its session id, when the session cache still holds it
		/// and it can be resumed here: same protocol version, its suite offered by the client and
		/// allowed, the extended master secret used as before (RFC 7627, 5.3: a session that used
		/// it is never resumed without it), a client certificate if the policy requires one, and
		/// a server certificate that is still configured. Null means a full handshake, as always in
		/// a renegotiation (a new key exchange, the client certificate asked for anew).
		/// </summary>
		private TlsSession FindResumableSession(byte[] id, TlsProtocol protocol, twqcv<ushort> offered, bool extendedMasterSecret, out Suite suite)
		{
			suite = null;
			shwau cache = parameters.pwwmw();
			if (id == null || id.Length == 0 || cache == null || secured)
				return null;

			TlsSession session = cache.crrgf(id);
			if (session == null || session.HasPskSessionTicket || session.GetProtocol() != protocol)
				return null;

			if (session.IsExtendedMasterSecretUsed() != extendedMasterSecret)
			{
				if (session.IsExtendedMasterSecretUsed())
					throw new TlsException(mdqmh.wjczb, "The client resumes a session that used the extended master secret without that extension.");
				return null;
			}

			if (parameters.CertificatePolicy == TlsCertificatePolicy.RequireClientCertificate && session.GetPeerCertificates() == null)
				return null;

			// The cache is shared by every server, so the session must have been made with a
			// certificate this server is configured with.
			CertificateChain local = session.GetLocalCertificates();
			if (local == null || local.LeafCertificate == null)
				return null;
			byte[] localLeaf = local.LeafCertificate.GetRawCertData();
			bool configured = false;
			foreach (CertificateChain chain in parameters.qkalw)
			{
				if (chain.LeafCertificate != null && CryptographicOperations.FixedTimeEquals(chain.LeafCertificate.GetRawCertData(), localLeaf))
					configured = true;
			}
			if (!configured)
				return null;

			TlsCipherSuite allowed = parameters.aqszs();
			for (int i = 0; i < offered.Length; i++)
			{
				if (offered[i] != session.GetCipherSuite())
					continue;
				foreach (Suite candidate in Suites)
				{
					if (candidate.Code == offered[i] && (allowed & candidate.Flag) != 0)
					{
						suite = candidate;
						return session;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The abbreviated handshake (RFC 5246, 7.3): ServerHello with the session's id and suite,
		/// then the server's ChangeCipherSpec and Finished, then the client's; the keys come from
		/// the session's master secret and the new randoms, and the chains are the session's.
		/// </summary>
		private async Task ResumeServerSessionAsync(TlsSession resumed, Suite suite, TlsProtocol protocol, byte[] clientRandom, bool secureRenegotiation, bool pointFormats, string alpn)
		{
			bool tls12 = protocol == TlsProtocol.TLS12;
			byte[] serverRandom = RandomBytes(32);
			sessionId = resumed.GetSessionId();
			recordVersion = (ushort)protocol;
			SignatureHashAlgorithm prfHash = tls12 ? suite.PrfHash : SignatureHashAlgorithm.MD5SHA1;
			cipher = CipherOf(suite, protocol, prfHash);
			byte[] masterSecret = resumed.GetMasterSecret();
			owner?.wdlav(TlsDebugEventType.ResumingCachedSession, kbwtl.vpeuk, dczey.pxbpq);

			MemoryStream flight = new MemoryStream();
			AppendMessage(flight, ServerHello(protocol, serverRandom, suite, secureRenegotiation, resumed.IsExtendedMasterSecretUsed(), pointFormats, alpn));
			await WriteHandshakeFlightAsync(flight.ToArray()).ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.ServerHello, kbwtl.vpeuk, dczey.pxbpq);

			byte[][] keys = DeriveKeys(suite, protocol, prfHash, masterSecret, clientRandom, serverRandom);

			// Server ChangeCipherSpec and Finished first.
			byte[] serverVerifyData = Prf(prfHash, masterSecret, "server finished", TranscriptHash(prfHash), 12);
			await SendFinishedAsync(serverVerifyData, suite, protocol, keys, false).ConfigureAwait(false);
			tlsUnique = serverVerifyData;

			// Client ChangeCipherSpec and Finished.
			byte[] expected = Prf(prfHash, masterSecret, "client finished", TranscriptHash(prfHash), 12);
			await ReadFinishedAsync(expected, suite, protocol, keys, true).ConfigureAwait(false);

			localChain = resumed.GetLocalCertificates();
			peerChain = resumed.GetPeerCertificates();
			session = resumed;
			MarkSecured(kbwtl.vpeuk);
		}

		/// <summary>
		/// Renegotiates a secured server connection: with receiving and sending held, a HelloRequest
		/// and then a new handshake. A client that did not signal secure renegotiation is not asked
		/// (the connection goes on); a failure of the new handshake ends the connection.
		/// </summary>
		private async Task RenegotiateAsync()
		{
			if (parameters.Entity != TlsConnectionEnd.Server)
				throw new NotSupportedException("The TLS 1.2 client does not renegotiate.");

			await receiveLock.WaitAsync().ConfigureAwait(false);
			try
			{
				await sendLock.WaitAsync().ConfigureAwait(false);
				try
				{
					if (state != ofsrs.jcemq || failed || closeNotifySent)
						throw new TlsException("Cannot renegotiate: the TLS connection is not open.");
					if (!renegotiationSupported)
						throw new TlsException(TlsMessages.SecureRenegotiationFailure);
					await RunHandshakeAsync(ServerRenegotiationAsync).ConfigureAwait(false);
				}
				finally
				{
					sendLock.Release();
				}
			}
			finally
			{
				receiveLock.Release();
			}
		}

		/// <summary>
		/// The server's renegotiation: HelloRequest under the current keys, then the wait for the
		/// client's ClientHello, application data before it kept for the reader and a
		/// no_renegotiation warning taken as a refusal; then the handshake as on a new connection,
		/// over the protected records.
		/// </summary>
		private async Task ServerRenegotiationAsync()
		{
			HelloRequestMessage request = new HelloRequestMessage();
			byte[] message = new byte[request.gzqss];
			request.irclw(message, 0);
			await WriteHandshakeFlightAsync(message).ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.HelloRequest, kbwtl.vpeuk, dczey.pxbpq);

			while (handshakeInput.Length == 0)
			{
				Record record = await ReadRecordAsync().ConfigureAwait(false);
				switch (record.Type)
				{
					case ContentApplicationData:
						AppendPlain(record.Data);
						break;
					case ContentHandshake:
						handshakeInput.Write(record.Data, 0, record.Data.Length);
						break;
					case ContentAlert:
						if (record.Data.Length == 2 && record.Data[0] == 1 && record.Data[1] == (byte)mdqmh.cyyoc)
							throw new TlsException(mdqmh.wjczb, TlsMessages.RenegotiationRejected);
						HandleAlert(record.Data);
						break;
					default:
						throw new TlsException(mdqmh.rcarf, "Unexpected record during the handshake.");
				}
			}

			// The client certificate is asked for anew.
			peerChain = null;
			await ServerHandshakeAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// Whether the client supports secure renegotiation (RFC 5746, 3.6 and 3.7): in a first
		/// ClientHello the SCSV or an empty renegotiation_info, noted for a later renegotiation; in
		/// a renegotiation the renegotiation_info with the client's verify data of the last
		/// handshake and no SCSV, or the handshake fails.
		/// </summary>
		private bool ReadRenegotiationInfo(Dictionary<int, byte[]> extensions, twqcv<ushort> offered)
		{
			bool scsv = false;
			for (int i = 0; i < offered.Length; i++)
			{
				if (offered[i] == EmptyRenegotiationInfoScsv)
					scsv = true;
			}
			byte[] info;
			bool present = extensions.TryGetValue(ExtRenegotiationInfo, out info);

			if (secured)
			{
				byte[] expected = Concat(new byte[] { (byte)lastClientVerifyData.Length }, lastClientVerifyData);
				if (scsv || !present || !CryptographicOperations.FixedTimeEquals(info, expected))
					throw new TlsException(mdqmh.wjczb, TlsMessages.SecureRenegotiationFailure);
				return true;
			}

			if (present && (info.Length != 1 || info[0] != 0))
				throw new TlsException(mdqmh.wjczb, TlsMessages.SecureRenegotiationFailure);
			renegotiationSupported = present || scsv;
			return renegotiationSupported;
		}

		/// <summary>
		/// The server's renegotiation_info body: empty on the first handshake, the client's and the
		/// server's verify data of the last handshake on a renegotiation.
		/// </summary>
		private byte[] RenegotiationInfo()
		{
			if (!secured)
				return new byte[] { 0 };
			return Concat(new byte[] { (byte)(lastClientVerifyData.Length + lastServerVerifyData.Length) }, lastClientVerifyData, lastServerVerifyData);
		}

		/// <summary>
		/// Keeps a side's Finished verify data for the renegotiation_info of the next handshake.
		/// </summary>
		private void KeepVerifyData(byte[] verifyData, bool client)
		{
			if (client)
				lastClientVerifyData = verifyData;
			else
				lastServerVerifyData = verifyData;
		}

		private async Task ClientHandshakeAsync()
		{
			// The server name goes out for host names only, not for addresses.
			System.Net.IPAddress address;
			string serverName = string.IsNullOrEmpty(hostName) || System.Net.IPAddress.TryParse(hostName, out address) ? null : hostName;
			bool extendedMasterSecretOffered = parameters.fkxph();

			ClientHelloMessage clientHello = njwav(parameters, true, serverName, null, false, false, null);
			MemoryStream flight = new MemoryStream();
			AppendMessage(flight, clientHello);
			await WriteHandshakeFlightAsync(flight.ToArray()).ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.ClientHello, kbwtl.vpeuk, dczey.pxbpq);
			twqcv<ushort> offered = clientHello.wonuf();
			byte[] clientRandom = clientHello.texae;
			int offeredVersion = clientHello.Version;

			// ServerHello.
			ServerHelloMessage serverHello = await ReadMessageAsync<ServerHelloMessage>(TlsProtocol.None, "ServerHello").ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.ServerHello, kbwtl.uhspd, dczey.pxbpq);

			int version = serverHello.Version;
			TlsVersion versions = parameters.fnqkr();
			TlsProtocol protocol = (TlsProtocol)version;
			if (version > offeredVersion
				|| !((protocol == TlsProtocol.TLS12 && (versions & TlsVersion.TLS12) != 0) || (protocol == TlsProtocol.TLS11 && (versions & TlsVersion.TLS11) != 0) || (protocol == TlsProtocol.TLS10 && (versions & TlsVersion.TLS10) != 0)))
				throw new TlsException(mdqmh.zsqqm, TlsMessages.ServerVersionNotEnabled);
			bool tls12 = protocol == TlsProtocol.TLS12;

			byte[] serverRandom = serverHello.Random;
			sessionId = serverHello.SessionId;
			ushort code = serverHello.CipherSuite;
			Dictionary<int, byte[]> extensions = ParseExtensions(serverHello.hbbnp);

			Suite suite = null;
			for (int j = 0; j < offered.Length; j++)
			{
				if (offered[j] == code)
				{
					foreach (Suite candidate in Suites)
					{
						if (candidate.Code == code)
							suite = candidate;
					}
				}
			}
			if (suite == null || serverHello.CompressionMethod != 0 || (!tls12 && suite.Tls12Only))
				throw new TlsException(mdqmh.jaeaq, TlsMessages.UnexpectedCipherSuite);

			byte[] renegotiationInfo;
			if (extensions.TryGetValue(ExtRenegotiationInfo, out renegotiationInfo) && (renegotiationInfo.Length != 1 || renegotiationInfo[0] != 0))
				throw new TlsException(mdqmh.wjczb, TlsMessages.SecureRenegotiationFailure);
			bool extendedMasterSecret = extensions.ContainsKey(ExtExtendedMasterSecret);
			if (extendedMasterSecret && !extendedMasterSecretOffered)
				throw new TlsException(mdqmh.jaeaq, "Unexpected extended_master_secret extension.");
			foreach (int type in extensions.Keys)
			{
				if (type != ExtRenegotiationInfo && type != ExtExtendedMasterSecret && type != ExtPointFormats && type != ExtServerName)
					throw new TlsException(mdqmh.jaeaq, "The server sent an extension that was not offered.");
			}

			recordVersion = (ushort)protocol;
			SignatureHashAlgorithm prfHash = tls12 ? suite.PrfHash : SignatureHashAlgorithm.MD5SHA1;
			cipher = CipherOf(suite, protocol, prfHash);

			// Certificate, checked by the certificate verifier.
			CertificateMessage certificate = await ReadMessageAsync<CertificateMessage>(protocol, "Certificate").ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.Certificate, kbwtl.uhspd, dczey.pxbpq);
			peerChain = ReadCertificateChain(certificate);
			if (peerChain == null)
				throw new TlsException(mdqmh.wzdxw, TlsMessages.ServerCertificateMissing);
			Certificate leaf = peerChain.LeafCertificate;
			if (leaf.KeyAlgorithm != (suite.Ecdsa ? KeyAlgorithm.ECDsa : KeyAlgorithm.RSA))
				throw new TlsException(mdqmh.owjtq, TlsMessages.UnsuitableServerCertificate);

			VerifyPeerChain(peerChain, "server", parameters.CommonName ?? hostName);

			// ServerKeyExchange: the named curve and point, signed by the certificate key.
			ServerKeyExchangeMessage keyExchange = await ReadMessageAsync<ServerKeyExchangeMessage>(protocol, "ServerKeyExchange").ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.ServerKeyExchange, kbwtl.uhspd, dczey.pxbpq);
			byte[] signedParameters = keyExchange.KeyParameters;
			int group = (signedParameters[1] << 8) | signedParameters[2];
			if ((group != 23 || (parameters.AllowedCurves & TlsEllipticCurve.NistP256) == 0)
				&& (group != 24 || (parameters.AllowedCurves & TlsEllipticCurve.NistP384) == 0)
				&& (group != 25 || (parameters.AllowedCurves & TlsEllipticCurve.NistP521) == 0))
				throw new TlsException(mdqmh.jaeaq, TlsMessages.ServerCurveNotSupported);
			byte[] serverPoint = Slice(signedParameters, 4, signedParameters.Length - 4);
			byte[] scheme = keyExchange.AlgorithmCode;
			if (scheme != null && (!IsOffered(scheme) || (scheme[1] == 3) != suite.Ecdsa || (scheme[0] == 8) && suite.Ecdsa))
				throw new TlsException(mdqmh.jaeaq, TlsMessages.UnexpectedAlgorithm);
			byte[] signed = Concat(clientRandom, serverRandom, signedParameters);
			bool valid = scheme == null && !suite.Ecdsa ? leaf.VerifyMD5SHA1(signed, keyExchange.Signature) : VerifySignature(leaf, signed, keyExchange.Signature, scheme ?? new byte[] { 2, 3 });
			if (!valid)
				throw new TlsException(mdqmh.pslap, TlsMessages.ServerKeyExchangeSignatureInvalid);

			// CertificateRequest (answered through the certificate request handler) and
			// ServerHelloDone.
			bool certificateRequested = false;
			CertificateChain clientChain = null;
			byte[] clientScheme = null;
			while (true)
			{
				TlsHandshakeMessage message = await ReadMessageAsync<TlsHandshakeMessage>(protocol, "ServerHelloDone").ConfigureAwait(false);
				CertificateRequestMessage request = message as CertificateRequestMessage;
				if (request != null && !certificateRequested)
				{
					owner?.wdlav(TlsDebugEventType.CertificateRequest, kbwtl.uhspd, dczey.pxbpq);
					certificateRequested = true;
					clientChain = ChooseClientChain(request, tls12, out clientScheme);
					continue;
				}
				if (!(message is ServerHelloDoneMessage))
					throw new TlsException(mdqmh.rcarf, "Unexpected handshake message; ServerHelloDone expected.");
				owner?.wdlav(TlsDebugEventType.ServerHelloDone, kbwtl.uhspd, dczey.pxbpq);
				break;
			}

			flight = new MemoryStream();
			if (certificateRequested)
			{
				if (clientChain == null)
					Log(LogLevel.Info, "The server asked for a client certificate; none is sent.");
				AppendMessage(flight, new CertificateMessage(clientChain, parameters));
				localChain = clientChain;
			}

			using (ECDiffieHellman ephemeral = ECDiffieHellman.Create(CurveOf(group)))
			{
				byte[] point = EncodePoint(ephemeral.ExportParameters(false));
				byte[] body = new byte[1 + point.Length];
				body[0] = (byte)point.Length;
				Array.Copy(point, 0, body, 1, point.Length);
				AppendMessage(flight, new ClientKeyExchangeMessage(body));

				byte[] preMasterSecret;
				try
				{
					preMasterSecret = Agree(ephemeral, serverPoint);
				}
				catch (CryptographicException ex)
				{
					throw new TlsException(fsdzm.hqmvl, mdqmh.jaeaq, "Invalid server key exchange point.", ex);
				}

				byte[] masterSecret = MasterSecret(protocol, prfHash, preMasterSecret, extendedMasterSecret, clientRandom, serverRandom);
				byte[][] keys = DeriveKeys(suite, protocol, prfHash, masterSecret, clientRandom, serverRandom);

				// CertificateVerify: the client's signature over the messages so far.
				if (clientChain != null)
				{
					Certificate clientLeaf = clientChain.LeafCertificate;
					byte[] messages = transcript.ToArray();
					byte[] signature = clientScheme == null ? clientLeaf.SignMD5SHA1(messages) : clientLeaf.SignMessage(messages, SignatureParametersOf(clientScheme));
					AppendMessage(flight, new CertificateVerifyMessage(tls12 ? clientScheme : null, signature));
				}

				await WriteHandshakeFlightAsync(flight.ToArray()).ConfigureAwait(false);
				if (certificateRequested)
					owner?.wdlav(TlsDebugEventType.Certificate, kbwtl.vpeuk, dczey.pxbpq);
				owner?.wdlav(TlsDebugEventType.ClientKeyExchange, kbwtl.vpeuk, dczey.pxbpq);
				if (clientChain != null)
					owner?.wdlav(TlsDebugEventType.CertificateVerify, kbwtl.vpeuk, dczey.pxbpq);

				// Client ChangeCipherSpec and Finished.
				byte[] clientVerifyData = Prf(prfHash, masterSecret, "client finished", TranscriptHash(prfHash), 12);
				await SendFinishedAsync(clientVerifyData, suite, protocol, keys, true).ConfigureAwait(false);
				tlsUnique = clientVerifyData;

				// Server ChangeCipherSpec and Finished.
				byte[] expected = Prf(prfHash, masterSecret, "server finished", TranscriptHash(prfHash), 12);
				await ReadFinishedAsync(expected, suite, protocol, keys, false).ConfigureAwait(false);

				session = new TlsSession(sessionId, masterSecret, localChain, peerChain, extendedMasterSecret, protocol, suite.Code);
			}

			MarkSecured(kbwtl.uhspd);
		}

		/// <summary>
		/// Passes the peer's chain to the certificate verifier; a refusal ends the handshake with
		/// the alert that fits the verdict.
		/// </summary>
		private void VerifyPeerChain(CertificateChain chain, string side, string expectedName)
		{
			ICertificateVerifier verifier = parameters.CertificateVerifier ?? CertificateVerifier.Default;
			Log(LogLevel.Debug, vsbil.qxubk("Verifying {0} certificate ('{1}').", side, chain.LeafCertificate.GetSubjectName()));
			TlsCertificateAcceptance acceptance = verifier.Verify(owner as ISocket, expectedName, chain);
			Log(LogLevel.Debug, vsbil.yaxws("Certificate verification result: {0}.", acceptance));
			if (acceptance != TlsCertificateAcceptance.Accepted)
			{
				Exception refused = CertificateVerifier.jsshk(acceptance, side, chain, expectedName);
				throw new TlsException(fsdzm.hqmvl, (mdqmh)(int)ryxku.boptb(acceptance), refused.Message, null);
			}
		}

		private static bool VerifySignature(Certificate certificate, byte[] message, byte[] signature, byte[] scheme)
		{
			try
			{
				return certificate.VerifyMessage(message, signature, SignatureParametersOf(scheme));
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		/// <summary>
		/// Answers a CertificateRequest through the certificate request handler; the chain is used
		/// when its leaf has a private key, its key fits the requested certificate types and, from
		/// TLS 1.2 on, a requested signature scheme fits it (scheme null before TLS 1.2 means
		/// MD5SHA1 with RSA); otherwise no certificate is sent.
		/// </summary>
		private CertificateChain ChooseClientChain(CertificateRequestMessage request, bool tls12, out byte[] scheme)
		{
			scheme = null;
			ICertificateRequestHandler handler = parameters.CertificateRequestHandler ?? CertificateRequestHandler.NoCertificate;
			CertificateChain chain = handler.Request(owner as ISocket, request.urrgw);
			if (chain == null || chain.LeafCertificate == null)
				return null;
			Certificate leaf = chain.LeafCertificate;
			if (!leaf.HasPrivateKey())
			{
				Log(LogLevel.Info, TlsMessages.ChainWithoutPrivateKey);
				return null;
			}

			bool ecdsa = leaf.KeyAlgorithm == KeyAlgorithm.ECDsa;
			byte type = (byte)(ecdsa ? 64 : 1);
			if (Array.IndexOf(request.CertificateTypes, type) < 0 || (!ecdsa && leaf.KeyAlgorithm != KeyAlgorithm.RSA))
			{
				Log(LogLevel.Info, "The client certificate's key does not fit the request; none is sent.");
				return null;
			}

			if (!tls12)
			{
				if (ecdsa)
					scheme = new byte[] { 2, 3 };
				return chain;
			}
			byte[] schemes = new byte[2 + request.SignatureAlgorithms.Length * 2];
			schemes[0] = (byte)((schemes.Length - 2) >> 8);
			schemes[1] = (byte)(schemes.Length - 2);
			for (int i = 0; i < request.SignatureAlgorithms.Length; i++)
			{
				schemes[2 + 2 * i] = (byte)(request.SignatureAlgorithms[i] >> 8);
				schemes[3 + 2 * i] = (byte)request.SignatureAlgorithms[i];
			}
			Dictionary<int, byte[]> list = new Dictionary<int, byte[]>();
			list[ExtSignatureAlgorithms] = schemes;
			scheme = ChooseSignatureScheme(list, ecdsa);
			if (scheme == null)
			{
				Log(LogLevel.Info, "No signature scheme fits the client certificate; none is sent.");
				return null;
			}
			return chain;
		}

		private static bool IsOffered(byte[] scheme)
		{
			for (int i = 0; i + 1 < OfferedSignatureSchemes.Length; i += 2)
			{
				if (OfferedSignatureSchemes[i] == scheme[0] && OfferedSignatureSchemes[i + 1] == scheme[1])
					return true;
			}
			return false;
		}

		private int ChooseGroup(Dictionary<int, byte[]> extensions)
		{
			TlsEllipticCurve curves = parameters.AllowedCurves;
			byte[] groups;
			if (!extensions.TryGetValue(ExtSupportedGroups, out groups))
				return (curves & TlsEllipticCurve.NistP256) != 0 ? 23 : 0;

			if (groups.Length < 2 || ((groups[0] << 8) | groups[1]) != groups.Length - 2)
				throw new TlsException(mdqmh.gcsto, "Invalid supported_groups extension.");

			for (int i = 2; i + 1 < groups.Length; i += 2)
			{
				int g = (groups[i] << 8) | groups[i + 1];
				if (g == 23 && (curves & TlsEllipticCurve.NistP256) != 0)
					return g;
				if (g == 24 && (curves & TlsEllipticCurve.NistP384) != 0)
					return g;
				if (g == 25 && (curves & TlsEllipticCurve.NistP521) != 0)
					return g;
			}
			return 0;
		}

		private static ECCurve CurveOf(int group)
		{
			switch (group)
			{
				case 23: return ECCurve.NamedCurves.nistP256;
				case 24: return ECCurve.NamedCurves.nistP384;
				default: return ECCurve.NamedCurves.nistP521;
			}
		}

		private static CertificateChain FindChain(CertificateChain[] chains, KeyAlgorithm keyAlgorithm)
		{
			foreach (CertificateChain chain in chains)
			{
				if (chain != null && chain.LeafCertificate != null && chain.LeafCertificate.KeyAlgorithm == keyAlgorithm)
					return chain;
			}
			return null;
		}

		/// <summary>
		/// The two-byte signature scheme for the ServerKeyExchange: SHA-256, SHA-384, SHA-512, then
		/// SHA-1 with the certificate's key (PKCS#1 v1.5 for RSA), or RSA-PSS when the client lists
		/// only that.
		/// </summary>
		private static byte[] ChooseSignatureScheme(Dictionary<int, byte[]> extensions, bool ecdsa)
		{
			byte sig = (byte)(ecdsa ? 3 : 1);
			byte[] list;
			if (!extensions.TryGetValue(ExtSignatureAlgorithms, out list))
				return new byte[] { 2, sig };

			if (list.Length < 2 || ((list[0] << 8) | list[1]) != list.Length - 2)
				throw new TlsException(mdqmh.gcsto, "Invalid signature_algorithms extension.");

			byte[] hashes = { 4, 5, 6, 2 };
			foreach (byte hash in hashes)
			{
				for (int i = 2; i + 1 < list.Length; i += 2)
				{
					if (list[i] == hash && list[i + 1] == sig)
						return new byte[] { hash, sig };
				}
			}

			if (!ecdsa)
			{
				// rsa_pss_rsae_sha256/384/512.
				for (byte pss = 4; pss <= 6; pss++)
				{
					for (int i = 2; i + 1 < list.Length; i += 2)
					{
						if (list[i] == 8 && list[i + 1] == pss)
							return new byte[] { 8, pss };
					}
				}
			}
			return null;
		}

		private static SignatureParameters SignatureParametersOf(byte[] scheme)
		{
			SignatureParameters p = new SignatureParameters();
			if (scheme[0] == 8)
			{
				p.PaddingScheme = SignaturePaddingScheme.Pss;
				p.HashAlgorithm = scheme[1] == 4 ? HashingAlgorithmId.SHA256 : scheme[1] == 5 ? HashingAlgorithmId.SHA384 : HashingAlgorithmId.SHA512;
				return p;
			}

			switch (scheme[0])
			{
				case 2: p.HashAlgorithm = HashingAlgorithmId.SHA1; break;
				case 4: p.HashAlgorithm = HashingAlgorithmId.SHA256; break;
				case 5: p.HashAlgorithm = HashingAlgorithmId.SHA384; break;
				default: p.HashAlgorithm = HashingAlgorithmId.SHA512; break;
			}
			if (scheme[1] == 3)
				p.Format = SignatureFormat.Pkcs;
			return p;
		}

		private static byte[] EncodePoint(ECParameters p)
		{
			byte[] point = new byte[1 + p.Q.X.Length + p.Q.Y.Length];
			point[0] = 4;
			Array.Copy(p.Q.X, 0, point, 1, p.Q.X.Length);
			Array.Copy(p.Q.Y, 0, point, 1 + p.Q.X.Length, p.Q.Y.Length);
			return point;
		}

		private static byte[] Agree(ECDiffieHellman own, byte[] peerPoint)
		{
			ECParameters ownParameters = own.ExportParameters(false);
			int size = ownParameters.Q.X.Length;
			if (peerPoint.Length != 1 + 2 * size || peerPoint[0] != 4)
				throw new CryptographicException("Invalid elliptic curve point.");

			ECParameters other = new ECParameters();
			other.Curve = ownParameters.Curve;
			other.Q.X = Slice(peerPoint, 1, size);
			other.Q.Y = Slice(peerPoint, 1 + size, size);
			using (ECDiffieHellman peer = ECDiffieHellman.Create(other))
			{
				return own.DeriveRawSecretAgreement(peer.PublicKey);
			}
		}

		private static byte[] Prf(SignatureHashAlgorithm hash, byte[] secret, string label, byte[] seed, int length)
		{
			TlsPrf prf = new TlsPrf(hash, secret, label, seed);
			try
			{
				return prf.GetBytes(length);
			}
			finally
			{
				prf.Reset();
				prf.Release();
			}
		}

		private byte[] TranscriptHash(SignatureHashAlgorithm hash)
		{
			byte[] data = transcript.ToArray();
			switch (hash)
			{
				case SignatureHashAlgorithm.SHA384:
					return SHA384.HashData(data);
				case SignatureHashAlgorithm.MD5SHA1:
					return Concat(MD5.HashData(data), SHA1.HashData(data));
				default:
					return SHA256.HashData(data);
			}
		}

		private static TlsCipher CipherOf(Suite suite, TlsProtocol protocol, SignatureHashAlgorithm prfHash)
		{
			if (suite.Cbc)
				return new TlsCipher(TlsBulkCipherAlgorithm.AES, MacOf(suite.MacHash), TlsBulkCipherMode.CBC, 16, suite.KeySize, suite.KeySize, protocol == TlsProtocol.TLS10 ? 16 : 0, protocol == TlsProtocol.TLS10 ? 0 : 16, suite.MacSize, suite.MacSize, protocol, suite.KeyExchange, (TlsCipherSuiteId)suite.Code, prfHash, false);
			// ChaCha20-Poly1305 is described as the TLS 1.3 suite is (ryxku.utrxn): GCM, the AEAD
			// mode the enum holds; a stream cipher with no block, a 12-byte fixed IV and no record IV.
			if (suite.ChaCha)
				return new TlsCipher(TlsBulkCipherAlgorithm.Chacha20Poly1305, TlsMacAlgorithm.None, TlsBulkCipherMode.GCM, 0, suite.KeySize, suite.KeySize, 12, 0, 16, 0, protocol, suite.KeyExchange, (TlsCipherSuiteId)suite.Code, prfHash, false);
			return new TlsCipher(TlsBulkCipherAlgorithm.AES, TlsMacAlgorithm.None, TlsBulkCipherMode.GCM, 16, suite.KeySize, suite.KeySize, 4, 8, 16, 0, protocol, suite.KeyExchange, (TlsCipherSuiteId)suite.Code, prfHash, false);
		}

		/// <summary>
		/// Expands the master secret into the client and server MAC keys (CBC), write keys and IVs
		/// (the 4-byte GCM salt, the 12-byte ChaCha20-Poly1305 IV, or the CBC IV of TLS 1.0), in
		/// that order.
		/// </summary>
		private static byte[][] DeriveKeys(Suite suite, TlsProtocol protocol, SignatureHashAlgorithm prfHash, byte[] masterSecret, byte[] clientRandom, byte[] serverRandom)
		{
			int macSize = suite.MacSize;
			int ivSize = suite.Cbc ? (protocol == TlsProtocol.TLS10 ? 16 : 0) : suite.ChaCha ? 12 : 4;
			byte[] keyBlock = Prf(prfHash, masterSecret, "key expansion", Concat(serverRandom, clientRandom), 2 * (macSize + suite.KeySize + ivSize));
			byte[][] keys = new byte[][]
			{
				Slice(keyBlock, 0, macSize),
				Slice(keyBlock, macSize, macSize),
				Slice(keyBlock, 2 * macSize, suite.KeySize),
				Slice(keyBlock, 2 * macSize + suite.KeySize, suite.KeySize),
				Slice(keyBlock, 2 * (macSize + suite.KeySize), ivSize),
				Slice(keyBlock, 2 * (macSize + suite.KeySize) + ivSize, ivSize),
			};
			Array.Clear(keyBlock, 0, keyBlock.Length);
			return keys;
		}

		/// <summary>
		/// The master secret from the premaster secret (RFC 5246 8.1, or RFC 7627 over the session
		/// hash when the extended master secret is used), derived by PrfMasterSecretDeriver for
		/// the negotiated protocol; disposing the deriver clears the premaster secret.
		/// </summary>
		private byte[] MasterSecret(TlsProtocol protocol, SignatureHashAlgorithm prfHash, byte[] preMasterSecret, bool extendedMasterSecret, byte[] clientRandom, byte[] serverRandom)
		{
			using (PrfMasterSecretDeriver deriver = new PrfMasterSecretDeriver(preMasterSecret))
			{
				if (extendedMasterSecret)
					return deriver.DeriveMasterSecret(protocol, MasterSecretDeriver.ExtendedMasterSecretLabel, prfHash, TranscriptHash(prfHash));
				return deriver.DeriveMasterSecret(protocol, MasterSecretDeriver.MasterSecretLabel, prfHash, Concat(clientRandom, serverRandom));
			}
		}

		/// <summary>
		/// Sends ChangeCipherSpec, switches to this side's write keys and sends Finished.
		/// </summary>
		private async Task SendFinishedAsync(byte[] verifyData, Suite suite, TlsProtocol protocol, byte[][] keys, bool client)
		{
			await WriteRecordAsync(ContentChangeCipherSpec, new byte[] { 1 }, 0, 1).ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.ChangeCipherSpec, kbwtl.vpeuk, dczey.pxbpq);
			writeProtection?.ahrjn();
			writeProtection = CreateProtection(suite, protocol, keys, client, true);
			MemoryStream flight = new MemoryStream();
			AppendMessage(flight, new FinishedMessage(verifyData));
			await WriteHandshakeFlightAsync(flight.ToArray()).ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.Finished, kbwtl.vpeuk, dczey.pxbpq);
			KeepVerifyData(verifyData, client);
		}

		/// <summary>
		/// Reads the peer's ChangeCipherSpec, switches to its keys and checks its Finished against
		/// the expected verify data, which it returns.
		/// </summary>
		private async Task<byte[]> ReadFinishedAsync(byte[] expected, Suite suite, TlsProtocol protocol, byte[][] keys, bool fromClient)
		{
			await ReadChangeCipherSpecAsync().ConfigureAwait(false);
			readProtection?.ahrjn();
			readProtection = CreateProtection(suite, protocol, keys, fromClient, false);
			FinishedMessage finished = await ReadMessageAsync<FinishedMessage>(protocol, "Finished").ConfigureAwait(false);
			owner?.wdlav(TlsDebugEventType.Finished, kbwtl.uhspd, dczey.pxbpq);
			byte[] verifyData = finished.VerifyData;
			if (!CryptographicOperations.FixedTimeEquals(verifyData, expected))
				throw new TlsException(mdqmh.pslap, TlsMessages.InvalidFinishedVerifyData);
			KeepVerifyData(verifyData, fromClient);
			return verifyData;
		}

		private void MarkSecured(kbwtl direction)
		{
			secured = true;
			state = ofsrs.jcemq;
			transcript.SetLength(0);
			owner?.wdlav(TlsDebugEventType.Secured, direction, dczey.quhbw);
		}

		/// <summary>
		/// The record protection for the keys of one side (client or server), sealing or opening.
		/// </summary>
		private static efuzd CreateProtection(Suite suite, TlsProtocol protocol, byte[][] keys, bool client, bool encrypt)
		{
			int side = client ? 0 : 1;
			byte[] macKey = keys[side];
			byte[] key = keys[2 + side];
			byte[] iv = keys[4 + side];
			if (suite.Cbc)
			{
				if (encrypt)
					return new kbidp(CreateMac(suite.MacHash, macKey), CreateCbc(key, iv, true), true, protocol);
				return new qpull(CreateMac(suite.MacHash, macKey), CreateCbc(key, iv, false), true, protocol);
			}
			// ChaCha20-Poly1305 (RFC 7905): the nonce is the IV XORed with the record counter, and
			// czgkq seals while qzyna opens. The transform clears its key when released, so it
			// gets a copy.
			if (suite.ChaCha)
			{
				if (encrypt)
					return new czgkq(new zsdzb((byte[])key.Clone()), iv);
				return new qzyna(new pmaak((byte[])key.Clone()), iv);
			}
			if (encrypt)
				return new hsxuo(wlddy.yrndo(key, 16, 16), iv);
			return new qurok(wlddy.kznex(key, 16, 16), iv);
		}

		private static TlsMacAlgorithm MacOf(HashingAlgorithmId hash)
		{
			switch (hash)
			{
				case HashingAlgorithmId.SHA1: return TlsMacAlgorithm.SHA1;
				case HashingAlgorithmId.SHA256: return TlsMacAlgorithm.SHA256;
				default: return TlsMacAlgorithm.SHA384;
			}
		}

		private static IHashTransform CreateMac(HashingAlgorithmId hash, byte[] key)
		{
			HashingAlgorithm mac = new HashingAlgorithm(hash);
			mac.KeyMode = HashingAlgorithmKeyMode.HMAC;
			mac.SetKey(key);
			return mac.CreateTransform();
		}

		/// <summary>
		/// An AES-CBC transform without padding that keeps its chaining state from record to
		/// record. From TLS 1.1 on each record leads with its own IV block, so the starting IV
		/// only has to be unpredictable.
		/// </summary>
		private static ICryptoTransform CreateCbc(byte[] key, byte[] iv, bool encrypt)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.None;
				aes.Key = key;
				aes.IV = iv.Length == 16 ? iv : RandomBytes(16);
				return encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
			}
		}

		#endregion

		#region Messages

		private static Dictionary<int, byte[]> ParseExtensions(byte[] block)
		{
			Dictionary<int, byte[]> result = new Dictionary<int, byte[]>();
			if (block == null)
				return result;

			int i = 0;
			while (i < block.Length)
			{
				if (i + 4 > block.Length)
					throw new TlsException(mdqmh.gcsto, "Invalid extension data.");
				int type = (block[i] << 8) | block[i + 1];
				int length = (block[i + 2] << 8) | block[i + 3];
				i += 4;
				if (i + length > block.Length)
					throw new TlsException(mdqmh.gcsto, "Invalid extension data.");
				if (result.ContainsKey(type))
					throw new TlsException(mdqmh.gcsto, "Duplicate extension.");
				result[type] = Slice(block, i, length);
				i += length;
			}
			return result;
		}

		/// <summary>
		/// The first host_name in the client's server_name extension (RFC 6066, 3), or null.
		/// </summary>
		private static string ParseServerName(Dictionary<int, byte[]> extensions)
		{
			byte[] data;
			if (!extensions.TryGetValue(ExtServerName, out data))
				return null;
			if (data.Length < 2 || ((data[0] << 8) | data[1]) != data.Length - 2)
				throw new TlsException(mdqmh.gcsto, "Invalid server_name extension.");
			int i = 2;
			while (i < data.Length)
			{
				if (i + 3 > data.Length)
					throw new TlsException(mdqmh.gcsto, "Invalid server_name extension.");
				int type = data[i];
				int length = (data[i + 1] << 8) | data[i + 2];
				i += 3;
				if (length == 0 || i + length > data.Length)
					throw new TlsException(mdqmh.gcsto, "Invalid server_name extension.");
				if (type == 0)
					return System.Text.Encoding.ASCII.GetString(data, i, length);
				i += length;
			}
			return null;
		}

		/// <summary>
		/// The protocol names of the client's ALPN extension (RFC 7301, 3.1); none when absent.
		/// </summary>
		private static string[] ParseAlpn(Dictionary<int, byte[]> extensions)
		{
			byte[] data;
			if (!extensions.TryGetValue(ExtAlpn, out data))
				return new string[0];
			if (data.Length <= 2 || ((data[0] << 8) | data[1]) != data.Length - 2)
				throw new TlsException(mdqmh.gcsto, "Invalid application_layer_protocol_negotiation extension.");
			List<string> names = new List<string>();
			int i = 2;
			while (i < data.Length)
			{
				int length = data[i];
				i++;
				if (length == 0 || i + length > data.Length)
					throw new TlsException(mdqmh.gcsto, "Invalid application_layer_protocol_negotiation extension.");
				names.Add(System.Text.Encoding.UTF8.GetString(data, i, length));
				i += length;
			}
			return names.ToArray();
		}

		/// <summary>
		/// Writes a handshake message that sizes and writes itself into the flight and the
		/// transcript.
		/// </summary>
		private void AppendMessage(MemoryStream flight, TlsHandshakeMessage message)
		{
			byte[] bytes = new byte[message.gzqss];
			message.irclw(bytes, 0);
			flight.Write(bytes, 0, bytes.Length);
			transcript.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Reads the next handshake message through the message factory (TlsHandshakeMessage.hpqpq), which must
		/// be of the expected kind.
		/// </summary>
		private async Task<T> ReadMessageAsync<T>(TlsProtocol protocol, string expected) where T : TlsHandshakeMessage
		{
			byte[] message = await ReadHandshakeMessageAsync().ConfigureAwait(false);
			TlsHandshakeMessage parsed = TlsHandshakeMessage.hpqpq(message, 0, message.Length, protocol, cipher);
			if (parsed == null)
				throw new TlsException(mdqmh.rcarf, TlsMessages.UnknownHandshakeMessage);
			T typed = parsed as T;
			if (typed == null)
				throw new TlsException(mdqmh.rcarf, vsbil.yaxws("Unexpected handshake message; {0} expected.", expected));
			return typed;
		}

		/// <summary>
		/// The chain of a received Certificate message, or null when it is empty.
		/// </summary>
		private static CertificateChain ReadCertificateChain(CertificateMessage message)
		{
			try
			{
				return message.ycdrn();
			}
			catch (Exception ex)
			{
				throw new TlsException(fsdzm.hqmvl, mdqmh.wzdxw, "Invalid certificate.", ex);
			}
		}

		private async Task WriteHandshakeFlightAsync(byte[] flight)
		{
			for (int offset = 0; offset < flight.Length; offset += MaxFragment)
				await WriteRecordAsync(ContentHandshake, flight, offset, Math.Min(MaxFragment, flight.Length - offset)).ConfigureAwait(false);
		}

		/// <summary>
		/// Returns the next whole handshake message (header included) and adds it to the transcript.
		/// </summary>
		private async Task<byte[]> ReadHandshakeMessageAsync()
		{
			while (true)
			{
				byte[] pending = handshakeInput.ToArray();
				if (pending.Length >= 4)
				{
					int length = (pending[1] << 16) | (pending[2] << 8) | pending[3];
					if (length > 0x40000)
						throw new TlsException(mdqmh.gcsto, "Handshake message too long.");
					if (pending.Length >= 4 + length)
					{
						byte[] message = Slice(pending, 0, 4 + length);
						handshakeInput.SetLength(0);
						handshakeInput.Write(pending, 4 + length, pending.Length - 4 - length);
						// HelloRequest is not part of the transcript.
						if (message[0] != 0)
							transcript.Write(message, 0, message.Length);
						return message;
					}
				}

				Record record = await ReadRecordAsync().ConfigureAwait(false);
				switch (record.Type)
				{
					case ContentHandshake:
						handshakeInput.Write(record.Data, 0, record.Data.Length);
						break;
					case ContentAlert:
						HandleAlert(record.Data);
						break;
					default:
						throw new TlsException(mdqmh.rcarf, "Unexpected record during the handshake.");
				}
			}
		}

		private async Task ReadChangeCipherSpecAsync()
		{
			if (handshakeInput.Length != 0)
				throw new TlsException(mdqmh.rcarf, "Handshake message split across ChangeCipherSpec.");

			while (true)
			{
				Record record = await ReadRecordAsync().ConfigureAwait(false);
				if (record.Type == ContentAlert)
				{
					HandleAlert(record.Data);
					continue;
				}
				if (record.Type != ContentChangeCipherSpec || record.Data.Length != 1 || record.Data[0] != 1)
					throw new TlsException(mdqmh.rcarf, "ChangeCipherSpec expected.");
				owner?.wdlav(TlsDebugEventType.ChangeCipherSpec, kbwtl.uhspd, dczey.pxbpq);
				return;
			}
		}

		#endregion

		#region Records

		private sealed class Record
		{
			public byte Type;
			public byte[] Data;
		}

		/// <summary>
		/// Thrown inside the core when the peer sent a fatal alert, so no alert is sent back.
		/// </summary>
		private sealed class TlsAlertReceived : Exception
		{
			public readonly TlsException Exception;

			public TlsAlertReceived(TlsException exception) : base(exception.Message)
			{
				Exception = exception;
			}
		}

		/// <summary>
		/// Runs ProcessRecordAsync; a failure ends the connection with a fatal alert (unless the
		/// peer sent one) before it is rethrown.
		/// </summary>
		private async Task ProcessRecordGuardedAsync()
		{
			try
			{
				await ProcessRecordAsync().ConfigureAwait(false);
			}
			catch (TimeoutException)
			{
				throw;
			}
			catch (TlsAlertReceived ex)
			{
				state = ofsrs.pozxa;
				failed = true;
				throw ex.Exception;
			}
			catch (Exception ex)
			{
				state = ofsrs.pozxa;
				failed = true;
				TlsException tex = ex as TlsException;
				int code;
				if (tex != null && tex.ProtocolCode != null && int.TryParse(tex.ProtocolCode, out code) && !rawClosed)
				{
					try
					{
						await sendLock.WaitAsync().ConfigureAwait(false);
						try
						{
							await WriteRecordAsync(ContentAlert, new byte[] { 2, (byte)code }, 0, 2).ConfigureAwait(false);
						}
						finally
						{
							sendLock.Release();
						}
					}
					catch (Exception)
					{
						// The alert is best effort.
					}
				}
				throw;
			}
		}

		/// <summary>
		/// Reads one record after the handshake and acts on it: data is buffered, close_notify or
		/// the end of the stream ends reading, a new hello is refused with a no_renegotiation
		/// warning.
		/// </summary>
		private async Task ProcessRecordAsync()
		{
			Record record;
			try
			{
				record = await ReadRecordAsync().ConfigureAwait(false);
			}
			catch (EndOfStreamException)
			{
				// The peer closed the connection without close_notify.
				state = ofsrs.pozxa;
				return;
			}

			switch (record.Type)
			{
				case ContentApplicationData:
					AppendPlain(record.Data);
					break;

				case ContentAlert:
					HandleAlert(record.Data);
					break;

				case ContentHandshake:
					handshakeInput.Write(record.Data, 0, record.Data.Length);
					byte[] pending = handshakeInput.ToArray();
					if (pending.Length >= 4 && pending.Length >= 4 + ((pending[1] << 16) | (pending[2] << 8) | pending[3]))
					{
						handshakeInput.SetLength(0);
						await sendLock.WaitAsync().ConfigureAwait(false);
						try
						{
							await WriteRecordAsync(ContentAlert, new byte[] { 1, (byte)mdqmh.cyyoc }, 0, 2).ConfigureAwait(false);
						}
						finally
						{
							sendLock.Release();
						}
					}
					break;

				default:
					throw new TlsException(mdqmh.rcarf, "Unexpected record.");
			}
		}

		private void AppendPlain(byte[] data)
		{
			if (data.Length == 0)
				return;

			if (plainStart == plainEnd)
			{
				plainStart = 0;
				plainEnd = 0;
			}
			if (plainEnd + data.Length > plainBuffer.Length)
			{
				byte[] bigger = new byte[Math.Max(plainBuffer.Length * 2, plainEnd - plainStart + data.Length)];
				Array.Copy(plainBuffer, plainStart, bigger, 0, plainEnd - plainStart);
				plainEnd -= plainStart;
				plainStart = 0;
				plainBuffer = bigger;
			}
			Array.Copy(data, 0, plainBuffer, plainEnd, data.Length);
			plainEnd += data.Length;
		}

		/// <summary>
		/// Acts on an alert: close_notify is noted, other warnings are ignored, a fatal alert throws
		/// TlsAlertReceived.
		/// </summary>
		private void HandleAlert(byte[] data)
		{
			if (data.Length != 2)
				throw new TlsException(mdqmh.gcsto, "Invalid alert.");

			owner?.wdlav(TlsDebugEventType.Alert, kbwtl.uhspd, dczey.pxbpq);
			if (data[1] == (byte)mdqmh.hetgj)
			{
				Log(LogLevel.Debug, "Alert:CloseNotify was received.");
				if (state != ofsrs.jcemq)
					throw new TlsAlertReceived(new TlsException("The connection was closed by the remote end during the handshake."));
				state = ofsrs.pozxa;
				return;
			}

			Log(LogLevel.Info, vsbil.qxubk("Alert {0} (level {1}) was received.", data[1], data[0]));
			if (data[0] == 2)
				throw new TlsAlertReceived(new TlsException(fsdzm.hqmvl, (mdqmh)data[1], vsbil.yaxws("Fatal alert {0} was received from the remote end.", data[1]), null));
		}

		private async Task<Record> ReadRecordAsync()
		{
			await FillAsync(5).ConfigureAwait(false);
			byte type = rawBuffer[rawStart];
			int length = (rawBuffer[rawStart + 3] << 8) | rawBuffer[rawStart + 4];
			if (type < ContentChangeCipherSpec || type > ContentApplicationData || rawBuffer[rawStart + 1] != 3)
				throw new TlsException(mdqmh.gcsto, "Invalid record.");
			if (length > MaxFragment + 2048)
				throw new TlsException(mdqmh.lrcrj, "Record too long.");

			await FillAsync(5 + length).ConfigureAwait(false);
			byte[] record = new byte[5 + length];
			Array.Copy(rawBuffer, rawStart, record, 0, record.Length);
			rawStart += record.Length;

			Record result = new Record();
			result.Type = type;
			if (readProtection == null)
			{
				result.Data = Slice(record, 5, length);
				return result;
			}

			if (readProtection is qurok ? length < 24 : readProtection is qzyna ? length < 16 : (length == 0 || length % 16 != 0))
				throw new TlsException(mdqmh.xvbjm, "Invalid protected record length.");
			int end = readProtection.wtekc(record, record.Length);
			result.Data = Slice(record, 5, end - 5);
			if (result.Data.Length > MaxFragment)
				throw new TlsException(mdqmh.lrcrj, "Record too long.");
			return result;
		}

		/// <summary>
		/// Makes at least count raw bytes available from rawStart.
		/// </summary>
		private async Task FillAsync(int count)
		{
			if (rawEnd - rawStart >= count)
				return;

			if (rawStart > 0)
			{
				Array.Copy(rawBuffer, rawStart, rawBuffer, 0, rawEnd - rawStart);
				rawEnd -= rawStart;
				rawStart = 0;
			}

			while (rawEnd < count)
			{
				if (rawClosed)
					throw new EndOfStreamException("The connection was closed by the remote end.");

				int n = await ReceiveAsync(new ArraySegment<byte>(rawBuffer, rawEnd, rawBuffer.Length - rawEnd)).ConfigureAwait(false);
				if (n <= 0)
				{
					rawClosed = true;
					if (state == ofsrs.prfpy)
						throw new TlsException("The connection was closed by the remote end during the handshake.");
					throw new EndOfStreamException("The connection was closed by the remote end.");
				}
				rawEnd += n;
			}
		}

		private async Task<int> ReceiveAsync(ArraySegment<byte> buffer)
		{
			Task<int> receive = channel.ReceiveAsync(buffer);
			int timeout = timeouts.lltoa;
			if (timeout > 0 && !receive.IsCompleted)
			{
				Task done = await Task.WhenAny(receive, Task.Delay(timeout)).ConfigureAwait(false);
				if (done != receive)
					throw new TimeoutException("The operation was not completed within the specified time limit.");
			}
			return await receive.ConfigureAwait(false);
		}

		/// <summary>
		/// Writes one record (at most MaxFragment bytes), protected once ChangeCipherSpec was sent.
		/// </summary>
		private async Task WriteRecordAsync(byte type, byte[] data, int offset, int count)
		{
			// Room for the explicit IV or nonce, the tag or MAC and the CBC padding.
			byte[] record = new byte[5 + count + 16 + 48 + 16];
			record[0] = type;
			record[1] = (byte)(recordVersion >> 8);
			record[2] = (byte)recordVersion;
			record[3] = (byte)(count >> 8);
			record[4] = (byte)count;
			Array.Copy(data, offset, record, 5, count);

			int length = 5 + count;
			if (writeProtection != null)
				length = writeProtection.wtekc(record, length);

			int sent = 0;
			while (sent < length)
			{
				int n = await channel.SendAsync(new ArraySegment<byte>(record, sent, length - sent)).ConfigureAwait(false);
				if (n <= 0)
					throw new TlsException("The connection was closed by the remote end.");
				sent += n;
			}
		}

		#endregion

		#region Helpers

		private void Log(LogLevel level, string message)
		{
			ILogWriter log = logWriter;
			if (log != null && log.Level <= level)
				log.Write(level, typeof(TlsSocket), owner == null ? GetHashCode() : owner.zjaaq, "TLS", message);
		}

		private static byte[] RandomBytes(int count)
		{
			byte[] data = new byte[count];
			RandomNumberGenerator.Fill(data);
			return data;
		}

		private static byte[] Slice(byte[] data, int offset, int count)
		{
			byte[] result = new byte[count];
			Array.Copy(data, offset, result, 0, count);
			return result;
		}

		private static byte[] Concat(params byte[][] parts)
		{
			int length = 0;
			foreach (byte[] part in parts)
				length += part.Length;
			byte[] result = new byte[length];
			int offset = 0;
			foreach (byte[] part in parts)
			{
				Array.Copy(part, 0, result, offset, part.Length);
				offset += part.Length;
			}
			return result;
		}

		private static void WriteUInt16(Stream stream, int value)
		{
			stream.WriteByte((byte)(value >> 8));
			stream.WriteByte((byte)value);
		}


		#endregion
	}
}
