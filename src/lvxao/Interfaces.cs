/*
 * Contracts for the TLS and SSH layers: sockets and channels, certificate and ticket services, key
 * agreement and derivation, binary parsing, handshake state and logging trees. Adding a member to
 * any interface here obliges every implementer to supply it. Several interfaces stack: the async
 * TLS socket extends the synchronous one, the pipeline and record context extend IAsyncProcessor,
 * and the server certificate service extends the general one. Many members pass data as vjwcd and
 * tmlay wrappers instead of bare arrays.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace lvxao {
	/// <summary>
	/// Open takes the agent type and a timeout; Send and Receive pass data as vjwcd&lt;byte&gt; and
	/// return an int.
	/// </summary>
	internal interface IAgentConnection : IDisposable
	{
		void Open(Rebex.Net.SshAuthenticationAgentType agentType, int timeout);
		void Close();
		int Send(vjwcd<byte> data);
		int Receive(vjwcd<byte> buffer);
	}

	internal interface IKeyAgreementConsumer
	{
		void SetKeyAgreement(svvim keyAgreement);
	}

	/// <summary>
	/// EncodeChain and DecodeChain convert between a certificate chain and vjwcd&lt;ugdpc&gt;
	/// entries, and the one-argument EncodeChain omits the yyswk options. Sign and Verify also
	/// receive a ConnectionSide.
	/// </summary>
	internal interface ICertificateService : IDisposable
	{
		vjwcd<ugdpc> EncodeChain(Rebex.Security.Certificates.CertificateChain chain, yyswk options);
		vjwcd<ugdpc> EncodeChain(Rebex.Security.Certificates.CertificateChain chain);
		izbbp Sign(Rebex.Security.Certificates.Certificate certificate, IEnumerable<SignatureScheme> schemes, vjwcd<byte> data, ConnectionSide side);
		tmlay<Rebex.Security.Certificates.CertificateChain> DecodeChain(vjwcd<ugdpc> entries);
		bool Verify(Rebex.Security.Certificates.Certificate certificate, vjwcd<byte> data, SignatureScheme scheme, vjwcd<byte> signature, ConnectionSide side);
		tmlay<Rebex.Security.Certificates.CertificateChain> FindChain(vjwcd<Rebex.Security.Certificates.DistinguishedName> issuers);
		/// <summary>
		/// Takes the candidate chains with two separate scheme lists, one for signatures and one
		/// for certificates.
		/// </summary>
		tmlay<Rebex.Security.Certificates.CertificateChain> SelectChain(vjwcd<Rebex.Security.Certificates.CertificateChain> candidates, vjwcd<SignatureScheme> signatureSchemes, vjwcd<SignatureScheme> certificateSchemes);
		Rebex.Net.TlsCertificateAcceptance Validate(Rebex.Security.Certificates.CertificateChain chain, ppwyk context);
		bool IsSupported(SignatureScheme scheme);
		bool CanSign(Rebex.Security.Certificates.CertificateChain chain, SignatureScheme scheme);
	}

	/// <summary>
	/// Find and Contains look entries up by ExtensionType; GetEncodedLength reports the size of the
	/// whole list once encoded.
	/// </summary>
	internal interface IExtensionList : IDisposable
	{
		IEnumerable<gzufl> Items { get; }
		tmlay<gzufl> Last { get; }
		int Count { get; }
		tmlay<gzufl> Find(ExtensionType type);
		int GetEncodedLength();
		bool Contains(ExtensionType type);
		void Add(gzufl extension);
		void Clear();
	}

	/// <summary>
	/// Reads and writes named values on a target object, with the type argument fixing the value
	/// type.
	/// </summary>
	internal interface IPropertyAccessor
	{
		T GetValue<T>(object target, string name);
		void SetValue<T>(object target, string name, T value);
	}

	internal interface ILogNodeFactory
	{
		npqvt CreateValue(string name, ILogNodeGroup parent, bocsa options);
		eerlh CreateEvent(string name, ILogNodeGroup parent, bocsa options);
		ILogNodeGroup CreateGroup(string name, ILogNodeGroup parent, bocsa options);
	}

	internal interface IClosableChannel : IDataChannel
	{
		bool IsClosed { get; }
	}

	/// <summary>
	/// Mirrors the System.Net.Sockets.Socket surface, including Begin/End pairs: each IAsyncResult
	/// from BeginConnect, BeginSend, BeginReceive or BeginNegotiate must go to the matching End
	/// call, which delivers the result or exception.
	/// </summary>
	internal interface ITlsSocketCore : xuspo, IDisposable, nnryf
	{
		System.Net.Sockets.Socket UnderlyingSocket { get; }
		int Timeout { get; set; }
		int ReceiveTimeout { get; set; }
		int SendTimeout { get; set; }
		EndPoint RemoteEndPoint { get; }
		EndPoint LocalEndPoint { get; }
		Rebex.Net.SocketInformation Information { get; }
		bool Connected { get; }
		int Available { get; }
		string ServerName { get; }
		Rebex.Net.TlsSession Session { get; }
		Rebex.Net.TlsCipher Cipher { get; }
		byte[] GetChannelBinding();
		string ApplicationProtocol { get; }
		mxeiy<Rebex.Net.TlsVersion> GetVersion();
		Rebex.Security.Certificates.CertificateChain RemoteCertificate { get; }
		Rebex.Security.Certificates.CertificateChain LocalCertificate { get; }
		bool IsSecure { get; }
		Rebex.Net.TlsConnectionEnd Entity { get; }
		Rebex.Net.TlsCompressionMethod Compression { get; }
		Rebex.Net.TlsParameters Parameters { get; set; }
		Rebex.ILogWriter LogWriter { get; set; }
		Rebex.Net.SocketState GetConnectionState();
		bool Poll(int microSeconds, Rebex.Net.SocketSelectMode mode);
		int Send(byte[] buffer);
		int Send(byte[] buffer, System.Net.Sockets.SocketFlags socketFlags);
		int Send(byte[] buffer, int size, System.Net.Sockets.SocketFlags socketFlags);
		int Send(byte[] buffer, int offset, int size);
		int Send(ArraySegment<byte> buffer);
		int Receive(byte[] buffer);
		int Receive(byte[] buffer, System.Net.Sockets.SocketFlags socketFlags);
		int Receive(byte[] buffer, int size, System.Net.Sockets.SocketFlags socketFlags);
		int Receive(byte[] buffer, int offset, int size);
		int Receive(ArraySegment<byte> buffer);
		/// <summary>
		/// Negotiate, Protect and Unprotect are separate calls from Connect, so connecting and
		/// securing the channel are distinct steps.
		/// </summary>
		void Negotiate();
		void Protect();
		void Unprotect();
		void Connect(EndPoint remoteEP);
		void Connect(string serverName, int serverPort);
		IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state);
		IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state);
		void EndConnect(IAsyncResult asyncResult);
		int Send(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags);
		IAsyncResult BeginSend(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags, AsyncCallback callback, object state);
		int EndSend(IAsyncResult asyncResult);
		int Receive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags);
		IAsyncResult BeginReceive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags, AsyncCallback callback, object state);
		int EndReceive(IAsyncResult asyncResult);
		IAsyncResult BeginNegotiate(AsyncCallback callback, object state);
		void EndNegotiate(IAsyncResult asyncResult);
		void Shutdown(System.Net.Sockets.SocketShutdown how);
		void Close();
		string LogName { get; set; }
	}

	/// <summary>
	/// Adds state, a completion value, flushing and abort to IAsyncProcessor; CreateResponse hands
	/// out an IResponseState.
	/// </summary>
	internal interface IProcessingPipeline : IAsyncProcessor
	{
		PipelineState State { get; }
		fbiia<int> Completion { get; }
		Task FlushAsync();
		void Abort();
		IResponseState CreateResponse();
	}

	internal interface IAsyncProcessor
	{
		Task ProcessAsync(yhmid input);
	}

	internal interface IEngineObserver
	{
		void SetEnabled(bool enabled);
		void Notify(kyjlz info);
	}

	/// <summary>
	/// Each factory comes in a pair where the shorter overload omits the ljhjb options.
	/// </summary>
	internal interface ICipherSuiteServices : nljzr, IDisposable
	{
		IKeyExchange CreateKeyExchange(Rebex.Net.Tls13.StandardCipherSuite suite, vtblm parameters, ljhjb options);
		IKeyExchange CreateKeyExchange(Rebex.Net.Tls13.StandardCipherSuite suite, vtblm parameters);
		kdwhe CreateKeySchedule(Rebex.Net.Tls13.StandardCipherSuite suite, vtblm parameters, ljhjb options);
		kdwhe CreateKeySchedule(Rebex.Net.Tls13.StandardCipherSuite suite, vtblm parameters);
	}

	/// <summary>
	/// Encapsulate receives sharedSecret and ciphertext buffers alongside the public key, random
	/// bytes and context, and returns an int.
	/// </summary>
	internal interface IEncapsulationKey : IKeyAgreementPublicKey, IDisposable
	{
		void Configure(syeqj settings);
		int Encapsulate(vjwcd<byte> publicKey, vjwcd<byte> random, vjwcd<byte> context, vjwcd<byte> sharedSecret, vjwcd<byte> ciphertext);
	}

	/// <summary>
	/// Write takes WriteFlags, whose named non-zero values all include Push; Kind tells whether the
	/// channel reads, writes or both.
	/// </summary>
	internal interface IDataChannel
	{
		ChannelKind Kind { get; }
		void Write(byte[] buffer, int offset, int count, WriteFlags flags);
		int Read(byte[] buffer, int offset, int count);
		int GetAvailable();
	}

	internal interface ISegmentSource<T>
	{
		void ForEachSegment(Action<ArraySegment<T>> action);
	}

	internal interface IServerCertificateService : ICertificateService, IDisposable
	{
		vjwcd<Rebex.Security.Certificates.DistinguishedName> GetAcceptableIssuers(ppwyk context);
	}

	/// <summary>
	/// Group nodes are themselves upadx nodes and enumerate upadx children, so groups nest into a
	/// tree.
	/// </summary>
	internal interface ILogNodeGroup : upadx, IEnumerable<upadx>, System.Collections.IEnumerable
	{
		IEnumerable<ILogNodeGroup> GetGroups();
		IEnumerable<eerlh> GetEvents();
		upadx Add(upadx node);
		syspm GetSummary();
	}

	internal interface IReadOnlyPropertyBag
	{
		object this[string key] { get; }
		ICollection<string> Keys { get; }
		ICollection<object> Values { get; }
		bool ContainsKey(string key);
		IEnumerator<KeyValuePair<string, object>> GetEntries();
	}

	internal interface IRandomSource : IDisposable
	{
		vjwcd<byte> GetBytes(int count);
		uint NextUInt32();
		uint NextUInt32(uint maxValue);
	}

	internal interface IRecordContext : IAsyncProcessor
	{
		cirfb Connection { get; }
		RecordContentType ContentType { get; }
		bthmr Cipher { get; }
		bool IsEncrypted { get; }
		vjwcd<byte> Payload { get; }
		List<nmjib> Messages { get; }
	}

	/// <summary>
	/// Initialize takes every value the getters expose, plus a session id and the content.
	/// </summary>
	internal interface IResponseState
	{
		int StatusCode { get; }
		string StatusDescription { get; }
		ozdvv Log { get; }
		npvwv Headers { get; }
		bool KeepAlive { get; }
		void Reset();
		void Initialize(int statusCode, string statusDescription, npvwv headers, bool keepAlive, ozdvv log, int sessionId, hhujk<lhqrs> content);
		int GetHeaderLength();
		int GetContentLength();
	}

	internal interface IKeyAgreementPublicKey : IDisposable
	{
		nmtgy Group { get; }
		svvim CreatePrivateKey();
		vjwcd<byte> EncodedPublicKey { get; }
		vjwcd<byte> EncodedParameters { get; }
	}

	/// <summary>
	/// Each read has an overload with an explicit TimeSpan timeout.
	/// </summary>
	internal interface IAsyncSecureChannel : pdfpb, muuiv, IDisposable, nnryf
	{
		Task<int> ReadAsync(uhgyn request);
		Task<int> ReadAsync(uhgyn request, TimeSpan timeout);
	}

	internal interface IBlockTransform : IDisposable
	{
		int InputBlockSize { get; }
		void SetKey(byte[] key);
		void SetIV(byte[] iv);
		int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
	}

	internal interface IEncodable
	{
		byte[] ToArray();
	}

	internal interface IHandshakeParser
	{
		mxeiy<jigpq> Parse(vjwcd<byte> data, tmlay<pfrpl> offer, tmlay<kdwhe> schedule, ulyxo context);
	}

	internal interface IRecordDecoder
	{
		mxeiy<hmfiv> Decode(vjwcd<byte> data, RecordContentType contentType, tmlay<xcodt> cipher, wrrkm context);
		mxeiy<hmfiv> Decode(vjwcd<byte> data, RecordContentType contentType, WireProtocolVersion version, tmlay<xcodt> cipher, wrrkm context);
	}

	internal interface IPropertyStore
	{
		object Get(string name);
		void Set(string name, object value);
	}

	internal interface ISequenced
	{
		ulong SequenceNumber { get; }
	}

	/// <summary>
	/// Position has a setter as well as Skip, so callers can seek in either direction within
	/// Length.
	/// </summary>
	internal interface IBinaryReader : IDisposable
	{
		int Length { get; }
		int Position { get; set; }
		void Skip(int count);
		byte ReadByte();
		void Read(byte[] buffer, int offset, int count);
		byte[] ReadBytes(int count);
		vjwcd<byte> ReadSegment(int count);
		byte[] ReadToEnd();
		bool ReadBoolean();
		long ReadInt64();
		ulong ReadUInt64();
		int ReadInt32();
		uint ReadUInt32();
		short ReadInt16();
		ushort ReadUInt16();
		byte[] ReadBlob();
		string ReadString();
		string ReadAsciiString();
		/// <summary>
		/// String, name-list, mpint and blob readers sit beside the fixed-width integer reads; the
		/// Segment forms return vjwcd&lt;byte&gt; instead of byte[].
		/// </summary>
		string[] ReadNameList();
		byte[] ReadMpint();
		string ReadUtf8String();
		vjwcd<byte> ReadBlobSegment();
		vjwcd<byte> ReadMpintSegment();
		vjwcd<byte> ReadInto(vjwcd<byte> buffer);
	}

	/// <summary>
	/// The class constraint limits lookups to reference types.
	/// </summary>
	internal interface IServiceLocator
	{
		TInterface GetService<TInterface>() where TInterface : class;
	}

	/// <summary>
	/// Adds TransformFinalBlock, which takes only an output buffer and returns an int.
	/// </summary>
	internal interface IFinalBlockTransform : IBlockTransform, IDisposable
	{
		int TransformFinalBlock(byte[] output, int outputOffset);
	}

	internal interface IMessageEncoder
	{
		vjwcd<byte> Encode(nozls message);
	}

	internal interface IAsyncTlsSocketCore : ITlsSocketCore, xuspo, IDisposable, nnryf
	{
		Task NegotiateAsync();
		Task<int> ReceiveAsync(ArraySegment<byte> buffer);
		Task<int> SendAsync(ArraySegment<byte> buffer);
		Task ShutdownAsync();
		Task<mxeiy<Rebex.Net.TlsVersion>> GetVersionAsync();
		Task UnprotectAsync();
	}

	internal interface IPropertyBagOwner
	{
		IReadOnlyPropertyBag Properties { get; }
	}

	internal interface IStateSink
	{
		void Accept(ytsyf state);
	}

	internal interface IAsyncSendChannel : muuiv, IDisposable, nnryf
	{
		Task<int> SendAsync(ArraySegment<byte> data);
		Task ShutdownAsync();
	}

	internal interface IPrivateKeyCodec
	{
		Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo Decode(byte[] data);
		byte[] Encode(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo privateKey);
	}

	/// <summary>
	/// Handle is overloaded once per message type; C# chooses the overload from the argument's
	/// compile-time type, so callers must hold the concrete message type to reach its handler.
	/// Parent and Children link states into a tree.
	/// </summary>
	internal interface IHandshakeState : IDisposable
	{
		ConnectionSide Side { get; }
		HandshakeStep Step { get; }
		long StartTime { get; }
		IEnumerable<IHandshakeState> Children { get; }
		tmlay<IHandshakeState> Parent { get; }
		IEnumerable<nozls> Messages { get; }
		tmlay<urmox> Secret { get; }
		mxeiy<nmjib> Handle(fpobc message);
		mxeiy<nmjib> Handle(texws message);
		mxeiy<nmjib> Handle(ksoai message);
		mxeiy<nmjib> Handle(fphll message);
		mxeiy<nmjib> Handle(alwuq message);
		mxeiy<nmjib> Handle(sgodp message);
		mxeiy<nmjib> Handle(qpcww message);
		mxeiy<nmjib> Handle(bguqm message);
		mxeiy<nmjib> Handle(hqmfa message);
		mxeiy<nmjib> Handle(rtvif message);
		mxeiy<nmjib> Handle(pdaiz message);
		mxeiy<nmjib> Handle(waitp message);
		mxeiy<nmjib> Handle(mfcdm message);
		mxeiy<nmjib> Handle(axwmb message);
		mxeiy<nmjib> Handle(jdbcc message);
		mxeiy<nmjib> Handle(ukudo message);
		mxeiy<nmjib> Handle(atffr message);
		/// <summary>
		/// Read and write secrets are fetched separately for each KeyScheduleType.
		/// </summary>
		tmlay<urmox> GetReadSecret(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType type);
		tmlay<urmox> GetWriteSecret(Rebex.Net.Tls13.CryptoServices.KeySchedule.KeyScheduleType type);
		void Clear();
	}

	/// <summary>
	/// IDeserializationCallback's OnDeserialization runs after the whole object graph has been
	/// deserialized.
	/// </summary>
	internal interface IStateHolder : System.Runtime.Serialization.IDeserializationCallback
	{
		opmpi State { get; }
		void SaveState(opmpi state);
		void LoadState(opmpi state);
	}

	internal interface ILogPropertyAccessor : IPropertyAccessor
	{
		upadx SetProperty<T>(upadx node, string name, T value);
	}

	internal interface ICertificateValidationHost
	{
		bool HasValidationHandler { get; }
		void OnCertificateValidation(Rebex.Net.SslCertificateValidationEventArgs e);
		Rebex.Net.SslSettings Settings { get; }
	}

	/// <summary>
	/// Tickets are built from a session and a secret, with optional rbupv options, and found either
	/// by decoding data or by identity.
	/// </summary>
	internal interface ITicketService : mcoka, IDisposable
	{
		ngrop CreateTicket(testt session, urmox secret);
		ngrop CreateTicket(testt session, urmox secret, rbupv options);
		tmlay<ngrop> DecodeTicket(vjwcd<byte> data);
		tmlay<ngrop> FindTicket(vjwcd<byte> identity);
	}

	internal interface ISessionCache
	{
		void Store(byte[] sessionId, Rebex.Net.TlsSession session);
		Rebex.Net.TlsSession Find(byte[] sessionId);
	}

	internal interface ISocketObserver
	{
		void OnSocketCreated(System.Net.Sockets.Socket socket);
		void Log(Rebex.LogLevel level, string message, Exception error);
	}

	/// <summary>
	/// Each parse has overloads over raw vjwcd&lt;byte&gt; data or an IBinaryReader, some with an
	/// fcurz context; ParseMessage constrains TMessage to nozls.
	/// </summary>
	internal interface IMessageParser
	{
		qvhbv<TMessage> ParseMessage<TMessage>(vjwcd<byte> data) where TMessage : nozls;
		qvhbv<nozls> ParseHandshake(vjwcd<byte> data);
		qvhbv<nozls> ParseHandshake(vjwcd<byte> data, fcurz context);
		qvhbv<nozls> ParseHandshake(IBinaryReader reader, fcurz context);
		qvhbv<TMessage> ParseMessage<TMessage>(IBinaryReader reader, fcurz context) where TMessage : nozls;
		qvhbv<nozls> ParseRecord(vjwcd<byte> data);
		qvhbv<nozls> ParseRecord(IBinaryReader reader);
		nozls ReadMessage(IBinaryReader reader, fcurz context);
	}

	internal interface IKeyDeriver : IDisposable
	{
		spxgz Derive(vjwcd<byte> secret, Rebex.Security.Cryptography.KeyDerivationParameters parameters);
	}

	internal interface ICipherProvider
	{
		bool IsSupported(hjnqw algorithm);
		byte[] Encrypt(byte[] data, hjnqw algorithm);
		byte[] Decrypt(byte[] data, hjnqw algorithm);
	}

	internal interface ISocketHolder
	{
		bool IsAlive();
		Rebex.Net.ISocket Socket { get; }
	}

	internal interface ISignatureProvider
	{
		bool IsSupported(lergm algorithm);
		byte[] Sign(byte[] data, lergm algorithm);
		bool Verify(byte[] data, byte[] signature, lergm algorithm);
	}

	/// <summary>
	/// Mirrors TaskCompletionSource's Set and TrySet families with the completion passed in; the
	/// TrySet forms return whether the outcome was accepted, since a TaskCompletionSource completes
	/// only once.
	/// </summary>
	internal interface ICompletionDispatcher<T>
	{
		bool TrySetResult(T result, TaskCompletionSource<T> completion);
		void SetResult(T result, TaskCompletionSource<T> completion);
		bool TrySetException(IEnumerable<Exception> errors, TaskCompletionSource<T> completion);
		bool TrySetException(Exception error, TaskCompletionSource<T> completion);
		void SetException(IEnumerable<Exception> errors, TaskCompletionSource<T> completion);
		void SetException(Exception error, TaskCompletionSource<T> completion);
		bool TrySetCanceled(TaskCompletionSource<T> completion);
		void SetCanceled(TaskCompletionSource<T> completion);
	}
}
