using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Net.Tls13
{
	class States_Server_ReceivedClientHello : States_Server_ReceivedHandshakeState
	{
		private const string sZeroNumberOfExtensionsMessageSupportedVersions = "SupportedVersions extension - invalid number of extensions (expected 1).";
		private const string sInvalidVersionsSupportedVersions = "SupportedVersions extension - SupportedVersions does not have valid Versions property.";
		private const string sExpectedTls13SupportedVersions = "SupportedVersions extension - expected Tls13 version.";

		public const string sUpdatedSecondClientHelloMustSelectCipherSuiteHelloRetry = "(Updated second) ClientHello does not contain cipher suite selected by the HelloRetryRequest message.";
		public const string sNoCommonCipherSuiteErrorMessage = "No common cipher suite found.";
		public const string sNoCommonNamedGroupErrorMessage = "No common named group found.";
		public const string sNoCommonSignatureErrorMessage = "No common signature algorithms.";

		private const string sZeroNumberOfExtensionsMessageKeyShare = "KeyShare extension - invalid number of extensions (expected 1).";
		private const string sZeroNumberOfExtensionsMessageSupportedGroups = "SupportedGroups (named group) extension - invalid number of extensions (expected 1).";
		private const string sNonZeroNumberOfExtensionsMessageSupportedGroups = "SupportedGroups (named group) extension - invalid number of extensions (expected 1 because Key Share Extension is not empty).";
		private const string sZeroNumberOfExtensionsSignatureAlgorithms = "Signature algorithms extension - invalid number of extensions (expected 1).";

		private const string sClientHelloLegacyCompressionMethodMustBeOneZeroByte = "ClientHello.LegacyCompressionMethods must contain exactly one byte, set to zero.";
		private const string sPskMustBeLast = "PresharedKey must be the last extension in the ClientHello.";
		private const string sNonZeroNumberOfExtensionsMessagePskBinders = "PresharedKey exchange modes extension  - invalid number of extensions (expected 1 beacuse PresharedKeyExtension is present).";

		private const string sClientHelloLegacyVersionMustBeSetToTls12 = "The ClientHello legacy_version field must be set to 0x0303 (TLS 1.2).";

		private const string sEmptyAlpnExtensionDataNotAllowed = "Application-Layer Protocol Negotiation extension (ALPN) - empty extension data is not allowed.";

		private const string sEmptySniExtensionDataNotAllowed = "Server Name Indication extension (SNI) - empty extension data is not allowed.";
		private const string sNotUniqueSniExtension = "Server Name Indication extension - server name types shall be unique.";

		private const string sNotValidPublicKeyShare = "KeyShare extension - invalid client key share (public key).";

		private readonly HashingAlgorithmService m_hashServiceProvider;
		private readonly IServerPskSessionTicketService m_serverPskSessionTicketService;
		private readonly IClientHelloNotifyService m_clientHelloNotifyService;
		private readonly IServerSecretNegotiationService m_serverSecretNegotiationService;

		public States_Server_ReceivedClientHello(
			ScopedLogger sl,
			HandshakeService hss,
			States_Server_ReceivedHandshakeState previous,
			HashingAlgorithmService hashServiceProvider,
			IServerPskSessionTicketService serverPskSessionTicketService,
			IClientHelloNotifyService clientHelloNotifyService,
			IServerSecretNegotiationService serverSecretNegotiationService) :
			base(sl, hss, previous, TlsProtocolState.Server_ReceivedClientHello)
		{
			if (hashServiceProvider == null)
				throw new ArgumentNullException(nameof(hashServiceProvider));

			if (serverPskSessionTicketService == null)
				throw new ArgumentNullException(nameof(serverPskSessionTicketService));

			if (clientHelloNotifyService == null)
				throw new ArgumentNullException(nameof(clientHelloNotifyService));

			m_hashServiceProvider = hashServiceProvider;
			m_serverPskSessionTicketService = serverPskSessionTicketService;
			m_clientHelloNotifyService = clientHelloNotifyService;
			m_serverSecretNegotiationService = serverSecretNegotiationService;
		}

		protected override TlsResult<TlsHandshakeState> Handle(IncomingMessage message)
		{
			return from state in base.Handle(message)
				   let clientHello = ClientHelloMessage.GetValue()
				   from result in ProcessClientHello(clientHello)
				   select result;
		}

		protected override TlsResult<TlsHandshakeState> TryHandle(ClientHello message)
		{
			// The checks run in order and the first error stops the chain. The cipher suite is
			// chosen before the ticket because a ticket is accepted only if its hash matches the
			// suite, and the ticket is chosen before the group because a pre-shared-key-only
			// ticket can lift the key share requirements.
			return from legacyVersion in CheckLegacyVersion(message)
				   from version in CheckSupportedVersionExtension(message)
				   from compression in CheckLegacyCompression(message)
				   from sniExtension in ParseSniExtension(message)
				   from alpnExtension in ParseAlpnExtension(message)
				   let serverStart = GetMessage<ServerStartMessage>(HandshakeType.ServerStart).GetValue()
				   let options = serverStart.Options
				   from cipherSuite in SelectCipherSuite(message, options)
				   from psk in TrySelectPskSessionTicket(message, cipherSuite, sniExtension)
				   from namedGroupSelection in SelectNamedGroup(message, options, psk, m_serverSecretNegotiationService)
				   from algorithmSelection in SelectSignatureAlgorithms(message, options)
				   from certificateSignatureAlgorithms in GetCertificateSignatureAlgorithms(message, algorithmSelection.ClientAlgorithms)
				   let helloRetryRequired = IsHelloRetryRequired(namedGroupSelection, psk)
				   let logged = LogNegotiation(helloRetryRequired, version, namedGroupSelection, cipherSuite, psk)
				   from state in HandleAndNotify(message, version, cipherSuite, namedGroupSelection, psk,
					   algorithmSelection.CommonAlgorithms, certificateSignatureAlgorithms, serverStart,
					   sniExtension, alpnExtension, helloRetryRequired)
				   select state;
		}

		private static TlsResult<Option<ServerNameList>> ParseSniExtension(ClientHello message)
		{
			Option<TlsExtension> extensionResult = message.GetSingularExtension(TlsExtensionId.ServerName);
			if (extensionResult.IsNone)
				return Option.None<ServerNameList>();

			ServerNameList serverNameList = extensionResult.GetValue().CastExtensionData<ServerNameList>();

			// A server name extension must carry at least one name, and each name type may appear
			// only once.
			if (serverNameList.IsEmpty())
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/parseSniExtension - " + sEmptySniExtensionDataNotAllowed);

			if (!serverNameList.IsUnique)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/parseSniExtension - " + sNotUniqueSniExtension);

			return Option.Some(serverNameList);
		}

		private static TlsResult<Option<AlpnExtension>> ParseAlpnExtension(ClientHello message)
		{
			Option<TlsExtension> result = message.GetSingularExtension(TlsExtensionId.ApplicationLayerProtocolNegotiation);

			if (result.IsNone)
				return Option<AlpnExtension>.None;

			AlpnExtension alpnExtension = result.GetValue().CastExtensionData<AlpnExtension>();

			// An ALPN extension that is present but has no protocol names is rejected rather than
			// ignored.
			if (!alpnExtension.HasData || alpnExtension.Data.IsEmpty)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/parseAlpnExtension - " + sEmptyAlpnExtensionDataNotAllowed);

			return Option.Some(alpnExtension);
		}

		private Unit LogNegotiation(bool helloRetryRequired, TlsVersion version, NamedGroupSelection namedGroupSelection, StandardCipherSuite cipherSuite, Option<PskSelection> psk)
		{
			if (helloRetryRequired)
			{
				Logger.Write(LogLevel.Info, "TLS", "Sending Hello Retry Request.");
				return Unit.Value;
			}

			Logger.WriteFormat(LogLevel.Info, "TLS", "Negotiating {0}, {1}, {2}.", new object[]
			{
				TlsNames.GetVersionName(version),
				TlsNames.GetNamedGroupName(namedGroupSelection.Group),
				TlsNames.GetCipherSuiteName(cipherSuite)
			});

			if (psk.IsSome)
			{
				Option<KeyShareEntry> keyShare = namedGroupSelection.KeyShare;
				// The mode logged depends on whether a key share was chosen, with a share meaning
				// PSK with key exchange and no share meaning PSK only.
				PskKeyExchangeMode mode = keyShare.IsSome ? PskKeyExchangeMode.PskDheKe : PskKeyExchangeMode.PskKe;
				Logger.WriteFormat(LogLevel.Info, "TLS", "Resuming session using PSK ticket in {0} mode.", TlsNames.GetPskModeName(mode));

				// Ticket dates and raw ticket bytes are written only at verbose level.
				if (Logger.IsLogged(LogLevel.Verbose))
				{
					ServerPskSessionTicket ticket = psk.GetValue().Ticket;
					Logger.WriteData(LogLevel.Verbose, "TLS",
						TextHelper.Format("PSK session ticket (created: {0:yyyy-MM-dd HH:mm:ss}, valid to: {1:yyyy-MM-dd HH:mm:ss}).", ticket.Created, ticket.ValidTo),
						ticket.TicketData.Bytes);
				}
			}

			return Unit.Value;
		}

		private TlsResult<Option<PskSelection>> TrySelectPskSessionTicket(ClientHello message, StandardCipherSuite cipherSuite, Option<ServerNameList> serverNameList)
		{
			// With no server parameters configured, resumption defaults to requiring a server
			// name, so a greeting without SNI never resumes in that case.
			bool serverNameRequired = TlsServerContext.Parameters.IsNone || TlsServerContext.Parameters.GetValue().RequireServerNameForResumption;

			if (serverNameList.IsNone && serverNameRequired)
				return Option.None<PskSelection>();

			Option<TlsExtension> pskExtension = message.GetSingularExtension(TlsExtensionId.PreSharedKey);
			if (pskExtension.IsNone)
				return Option.None<PskSelection>();

			// The pre-shared-key extension must be the very last extension; anything after it
			// fails the whole handshake, not just resumption.
			Option<TlsExtension> lastExtension = message.LastExtension;
			if (lastExtension.IsNone || lastExtension.GetValue().ExtensionType != TlsExtensionId.PreSharedKey)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sPskMustBeLast);

			Option<TlsExtension> modesExtension = message.GetSingularExtension(TlsExtensionId.PskKeyExchangeModes);
			// Offering a pre-shared key without the key exchange modes extension fails the
			// handshake instead of falling back to a full handshake.
			if (modesExtension.IsNone)
				return TlsError.HandshakeFailure("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sNonZeroNumberOfExtensionsMessagePskBinders);

			galnovex.bqfoe modes = modesExtension.GetValue().CastExtensionData<galnovex.bqfoe>();
			galnovex.yzajj preSharedKey = pskExtension.GetValue().CastExtensionData<galnovex.yzajj>();
			HashingAlgorithmId hashingAlgorithmId = m_hashServiceProvider.GetHashingAlgorithmId(cipherSuite);

			// Each offered identity is looked up in order and kept only if its ticket uses this
			// cipher suite's hash, is resumable and is still valid; the first such hit wins, and
			// its binder is taken from the same index, so Identities and Binders must stay
			// aligned.
			return preSharedKey.cnjnf.ozjis
				.Select((identity, index) => m_serverPskSessionTicketService.FindTicket(identity.Identity)
					.Filter(ticket => ticket.Info.HashingAlgorithm == hashingAlgorithmId && ticket.IsResumable && ticket.IsValid())
					.Map(ticket => new PskSelection(ticket, preSharedKey.cnjnf.mhcit[index], index, modes)))
				.FirstOrDefault(selection => selection.IsSome)
				.Map(selection =>
				{
					// The ticket is removed as soon as it is picked, before the server-name check
					// below, so a ticket whose names do not match is still used up and cannot be
					// offered again.
					m_serverPskSessionTicketService.RemoveTicket(selection.Ticket.Identity.Key);

					if (!serverNameRequired && serverNameList.IsNone)
						return selection;

					ServerNameList names = serverNameList.GetValue();
					// A resumed ticket must share at least one server name with this greeting;
					// returning null here is how this path drops a selection whose names do not
					// match.
					if (!selection.Ticket.Info.ServerNames.Intersect(names.ServerNames).Any())
						return null;

					return selection;
				});
		}

		private static TlsResult<TlsVersion> CheckSupportedVersionExtension(ClientHello message)
		{
			Option<TlsExtension> extension = message.GetSingularExtension(TlsExtensionId.SupportedVersions);
			if (extension.IsNone)
				return TlsError.MissingExtension("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sZeroNumberOfExtensionsMessageSupportedVersions);

			SupportedVersionsExtension supportedVersions = extension.GetValue().CastExtensionData<SupportedVersionsExtension>();
			if (!supportedVersions.HasVersions)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sInvalidVersionsSupportedVersions);

			// The version extension passes only when it lists TLS 1.3 (0x0304); a list of older
			// versions alone fails the handshake.
			if (supportedVersions.ContainsTls13())
				return (TlsVersion)(ushort)0x0304;

			return TlsError.HandshakeFailure("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sExpectedTls13SupportedVersions);
		}

		private static TlsResult<ReadOnlyArray<byte>> CheckLegacyCompression(ClientHello message)
		{
			// The legacy compression list must be exactly one byte, set to zero; an empty list or
			// one with more entries is rejected.
			if (message.LegacyCompressionMethods.Count != 1 || message.LegacyCompressionMethods[0] != 0)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/checkLegacyCompression - " + sClientHelloLegacyCompressionMethodMustBeOneZeroByte);

			return message.LegacyCompressionMethods;
		}

		private static TlsResult<TlsVersion> CheckLegacyVersion(ClientHello message)
		{
			if (message.LegacyVersion != TlsVersion.Tls12)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/checkLegacyVersion - " + sClientHelloLegacyVersionMustBeSetToTls12);

			return message.LegacyVersion;
		}

		private TlsResult<TlsHandshakeState> HandleAndNotify(
			ClientHello message, TlsVersion version, StandardCipherSuite cipherSuite,
			NamedGroupSelection namedGroupSelection, Option<PskSelection> psk,
			ReadOnlyArray<SignatureScheme> signatureAlgorithms,
			ReadOnlyArray<SignatureScheme> certificateSignatureAlgorithms,
			ServerStartMessage serverStart,
			Option<ServerNameList> serverNameList,
			Option<AlpnExtension> alpnExtension,
			bool helloRetry)
		{
			if (helloRetry)
			{
				// On a retry the greeting is replaced in the transcript by its message hash under
				// the chosen suite's hash before the retry request is added and sent.
				return from helloRetryRequest in CreateHelloRetryRequest(message, cipherSuite, namedGroupSelection.Group.Value)
					   from messageHash in CreateMessageHash(message, cipherSuite)
					   from transcriptMessage in UpdateTranscript(helloRetryRequest)
					   from sentMessage in SendMessage(helloRetryRequest)
					   let nextState = NextStates.Single(s => s.ProtocolState == TlsProtocolState.Server_SentHelloRetryRequest)
					   select new TlsHandshakeState(nextState, helloRetryRequest);
			}

			// The greeting information is passed on before the negotiated parameters are built,
			// because the certificate and application protocol they carry come from it.
			ClientHelloInfo clientHelloInfo = CreateClientHelloInfo(serverNameList, alpnExtension, psk);
			m_clientHelloNotifyService.Notify(clientHelloInfo);

			ServerNegotiatedParameters negotiatedParameters = new ServerNegotiatedParameters(
				version,
				cipherSuite,
				m_hashServiceProvider.GetHashingAlgorithmId(cipherSuite),
				namedGroupSelection.KeyShare,
				psk,
				signatureAlgorithms,
				certificateSignatureAlgorithms,
				serverStart,
				serverNameList,
				clientHelloInfo.SelectedCertificate,
				clientHelloInfo.SelectedApplicationProtocol);

			return new TlsHandshakeState(
				TlsStateTransition.Create(this, TlsProtocolState.Server_Negotiated, Handshake),
				negotiatedParameters);
		}

		private static ClientHelloInfo CreateClientHelloInfo(Option<ServerNameList> serverNameList, Option<AlpnExtension> alpnExtension, Option<PskSelection> psk)
		{
			string serverName = GetServerName(serverNameList);
			Seq<string> applicationProtocols = GetApplicationProtocols(alpnExtension);
			bool noPsk = psk.IsNone;
			return new ClientHelloInfo(serverName, applicationProtocols, noPsk);
		}

		private static string GetServerName(Option<ServerNameList> serverNameList)
		{
			if (!serverNameList.IsSome)
				return null;

			// Only the first entry of the server name list is reported; the list was already
			// checked to be non-empty and unique.
			return serverNameList.GetValue().ServerNames[0].HostName;
		}

		private static Seq<string> GetApplicationProtocols(Option<AlpnExtension> alpnExtension)
		{
			if (!alpnExtension.IsSome || !alpnExtension.GetValue().HasData)
				return Seq.Empty<string>();

			return alpnExtension.GetValue().Data;
		}

		/// <summary>
		/// A retry is needed only when no usable key share matched the chosen group and resumption
		/// cannot go on without one, that is when there is no ticket or its modes do not allow key
		/// exchange by pre-shared key alone.
		/// </summary>
		private static bool IsHelloRetryRequired(NamedGroupSelection namedGroupSelection, Option<PskSelection> psk)
		{
			return namedGroupSelection.KeyShare.IsNone && (psk.IsNone || !psk.GetValue().Modes.AllowsPskOnly());
		}

		private TlsResult<ServerHello> CreateHelloRetryRequest(ClientHello message, StandardCipherSuite cipherSuite, NamedGroup namedGroup)
		{
			// Only one retry request is allowed per handshake; a second one would be an unexpected
			// message.
			if (!SentHelloRetryRequest.IsSome)
			{
				// The retry request has the form of a ServerHello with legacy version 0x0303, the
				// fixed retry random, the client's own legacy session id echoed back and
				// compression method 0.
				return new ServerHello(
					(TlsVersion)(ushort)0x0303,
					TlsConstants.HelloRetryRequestRandom,
					message.LegacySessionId,
					(ushort)cipherSuite,
					0,
					CreateHelloRetryRequestExtensions(namedGroup));
			}

			return TlsError.UnexpectedMessage();
		}

		private static ExtensionListBuilder CreateHelloRetryRequestExtensions(NamedGroup namedGroup)
		{
			ExtensionListBuilder extensions = ExtensionListBuilder.Create();
			extensions.Add(new SupportedVersionsExtension((TlsVersion)(ushort)0x0304, HandshakeType.ServerHello));
			extensions.Add(new KeyShareHelloRetryRequestExtension(namedGroup, HandshakeType.ServerHello));
			return extensions;
		}

		private TlsResult<ClientHello> CreateMessageHash(ClientHello message, StandardCipherSuite cipherSuite)
		{
			HashingAlgorithmId hashingAlgorithmId = m_hashServiceProvider.GetHashingAlgorithmId(cipherSuite);
			using (HashingAlgorithm hashingAlgorithm = m_hashServiceProvider.CreateHashingAlgorithm(hashingAlgorithmId))
			{
				return message.ToMessageHash(hashingAlgorithm);
			}
		}

		private static TlsResult<SignatureAlgorithmSelection> SelectSignatureAlgorithms(ClientHello message, TlsServerOptions options)
		{
			Option<TlsExtension> extension = message.GetSingularExtension(TlsExtensionId.SignatureAlgorithms);
			if (extension.IsNone)
				return TlsError.MissingExtension("ServerReceivedClientHelloState/selectSignatureAlgorithms - " + sZeroNumberOfExtensionsSignatureAlgorithms);

			ReadOnlyArray<SignatureScheme> clientAlgorithms = extension.GetValue().CastExtensionData<SignatureAlgorithmsExtension>().Algorithms;
			// Only algorithms both the server allows and the client offers are kept, in the
			// server's order.
			ReadOnlyArray<SignatureScheme> commonAlgorithms = ReadOnlyArray.Create(options.SignatureAlgorithms.Intersect(clientAlgorithms).ToArray());

			if (commonAlgorithms.IsEmpty)
				return TlsError.HandshakeFailure("ServerReceivedClientHelloState/selectSignatureAlgorithms - " + sNoCommonSignatureErrorMessage);

			return new SignatureAlgorithmSelection(clientAlgorithms, commonAlgorithms);
		}

		private static TlsResult<ReadOnlyArray<SignatureScheme>> GetCertificateSignatureAlgorithms(ClientHello message, ReadOnlyArray<SignatureScheme> signatureAlgorithms)
		{
			Option<TlsExtension> extension = message.GetSingularExtension(TlsExtensionId.SignatureAlgorithmsCert);
			// If the client sent no separate list for certificate signatures, its general
			// signature algorithm list is used in its place.
			if (extension.IsNone)
				return signatureAlgorithms;

			return extension.GetValue().CastExtensionData<SignatureAlgorithmsExtension>().Algorithms;
		}

		private TlsResult<StandardCipherSuite> SelectCipherSuite(ClientHello message, TlsServerOptions options)
		{
			// After a retry request the second greeting must still offer the suite named in that
			// request, and that suite is reused as-is instead of being negotiated again. A value
			// of zero means no retry request has been sent.
			ushort helloRetryCipherSuite = 0;
			if (SentHelloRetryRequest.IsSome)
				helloRetryCipherSuite = SentHelloRetryRequest.GetValue().CipherSuite;

			if (helloRetryCipherSuite != 0)
			{
				if (!message.CipherSuites.Contains(helloRetryCipherSuite))
					return TlsError.HandshakeFailure("ServerReceivedClientHelloState/selectCipherSuite - " + sUpdatedSecondClientHelloMustSelectCipherSuiteHelloRetry);

				return (StandardCipherSuite)helloRetryCipherSuite;
			}

			ReadOnlyArray<ushort> supportedCipherSuites = options.CipherSuites;
			// Without a retry the client's order decides: the first suite the client lists that
			// the server also allows is chosen.
			foreach (ushort cipherSuite in message.CipherSuites)
			{
				if (supportedCipherSuites.Contains(cipherSuite))
					return (StandardCipherSuite)cipherSuite;
			}

			return TlsError.HandshakeFailure("ServerReceivedClientHelloState/selectCipherSuite - " + sNoCommonCipherSuiteErrorMessage);
		}

		private static TlsResult<NamedGroupSelection> SelectNamedGroup(ClientHello message, TlsServerOptions options, Option<PskSelection> psk, IServerSecretNegotiationService keyShareValidator)
		{
			Option<TlsExtension> supportedGroupsExtension = message.GetSingularExtension(TlsExtensionId.SupportedGroups);
			Option<TlsExtension> keyShareExtension = message.GetSingularExtension(TlsExtensionId.KeyShare);

			if (keyShareExtension.IsNone)
				return TlsError.MissingExtension("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageKeyShare);

			KeyShareExtension keyShare = keyShareExtension.GetValue().CastExtensionData<KeyShareExtension>();

			if (supportedGroupsExtension.IsNone)
			{
				// A missing supported-groups list is tolerated only for pre-shared-key-only
				// resumption, and then only if the key share list is empty too; the selection then
				// has no group and no share.
				if (psk.IsNone || !psk.GetValue().Modes.AllowsPskOnly())
					return TlsError.MissingExtension("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageSupportedGroups);

				if (keyShare.ClientShares.IsEmpty)
					return new NamedGroupSelection(null, Option<KeyShareEntry>.None);

				return TlsError.MissingExtension("ServerReceivedClientHelloState/selectNamedGroup - " + sNonZeroNumberOfExtensionsMessageSupportedGroups);
			}

			NamedGroup[] commonGroups = supportedGroupsExtension.GetValue().CastExtensionData<galnovex.tionk>().uduub
				.Intersect(options.NamedGroups)
				.ToArray();

			if (!commonGroups.Any())
				return TlsError.HandshakeFailure("ServerReceivedClientHelloState/selectNamedGroup - " + sNoCommonNamedGroupErrorMessage);

			// The group is chosen in the client's preference order, since the client's list is
			// intersected with the server's and the first common entry is taken. If the client
			// sent no share for it, the result has the group but no share, which may lead to a
			// retry.
			NamedGroup selectedGroup = commonGroups[0];
			IEnumerable<KeyShareEntry> matchingShares = keyShare.ClientShares.Where(share => share.Group == selectedGroup);

			if (!matchingShares.Any())
				return new NamedGroupSelection(selectedGroup, Option<KeyShareEntry>.None);

			// More than one share for the same group is rejected, so a client cannot send two
			// competing public keys.
			if (matchingShares.Count() != 1)
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageKeyShare);

			KeyShareEntry entry = matchingShares.Single();
			// The client's public key is checked before it is used; an invalid key fails with an
			// illegal-parameter error.
			if (!keyShareValidator.IsValidPublicKey(entry.Group, entry.KeyExchange))
				return TlsError.IllegalParameter("ServerReceivedClientHelloState/selectNamedGroup - " + sNotValidPublicKeyShare);

			return new NamedGroupSelection(selectedGroup, entry);
		}

		private struct NamedGroupSelection
		{
			public NamedGroupSelection(NamedGroup? group, Option<KeyShareEntry> keyShare) : this()
			{
				Group = group;
				KeyShare = keyShare;
			}

			public NamedGroup? Group { get; private set; }

			public Option<KeyShareEntry> KeyShare { get; private set; }
		}

		private struct SignatureAlgorithmSelection
		{
			public SignatureAlgorithmSelection(ReadOnlyArray<SignatureScheme> clientAlgorithms, ReadOnlyArray<SignatureScheme> commonAlgorithms) : this()
			{
				ClientAlgorithms = clientAlgorithms;
				CommonAlgorithms = commonAlgorithms;
			}

			public ReadOnlyArray<SignatureScheme> ClientAlgorithms { get; private set; }

			public ReadOnlyArray<SignatureScheme> CommonAlgorithms { get; private set; }
		}
	}
}
