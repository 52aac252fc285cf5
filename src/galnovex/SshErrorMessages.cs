/*
 * Holds the fixed English texts for the connection's errors as string constants, some with
 * composite-format placeholders such as {0} and {1} that callers fill in before raising an
 * exception. The packet states pass texts from here, or the matching literal, as the message of an
 * SshException, along with a code and, where one exists, the inner exception. The decoder uses
 * DecompressionError, the encoder uses CompressionError, and the encoders format the
 * too-long-packet text with the offending length.
 */
namespace galnovex
{
	/// <summary>
	/// Each placeholder index in a text must have a matching argument wherever that text is
	/// formatted. Editing a text therefore means keeping its {0} and {1} indices in step with every
	/// caller that formats it.
	/// </summary>
	internal class SshErrorMessages
	{
		/// <summary>
		/// Error: `Unexpected packet {0}.`
		/// </summary>
		public const string UnexpectedPacket = "Unexpected packet {0}.";

		/// <summary>
		/// Error: `Unsupported packet {0}.`
		/// </summary>
		public const string UnsupportedPacket = "Unsupported packet {0}.";

		/// <summary>
		/// Error: `Window overflow.`
		/// </summary>
		public const string WindowOverflow = "Window overflow.";

		/// <summary>
		/// Error: `Cannot open channel; {0}. {1}.`
		/// </summary>
		public const string CannotOpenChannel = "Cannot open channel; {0}. {1}.";

		/// <summary>
		/// Error: `This method can only open session channels.`
		/// </summary>
		public const string OnlySessionChannels = "This method can only open session channels.";

		/// <summary>
		/// Error: `The channel has been closed.`
		/// </summary>
		public const string ChannelClosed = "The channel has been closed.";

		/// <summary>
		/// Error: `The request has failed.`
		/// </summary>
		public const string RequestFailed = "The request has failed.";

		/// <summary>
		/// Error: `The '{0}' request has failed.`
		/// </summary>
		public const string NamedRequestFailed = "The '{0}' request has failed.";

		/// <summary>
		/// Error: `The channel is not connected.`
		/// </summary>
		public const string ChannelNotConnected = "The channel is not connected.";

		/// <summary>
		/// Error: `The specified port is already forwarder.`
		/// </summary>
		public const string PortAlreadyForwarded = "The specified port is already forwarder.";

		/// <summary>
		/// Error: `The specified forwarding handle is no longer valid.`
		/// </summary>
		public const string ForwardingHandleInvalid = "The specified forwarding handle is no longer valid.";

		/// <summary>
		/// Error: `Unable to start port forwarding.`
		/// </summary>
		public const string CannotStartForwarding = "Unable to start port forwarding.";

		/// <summary>
		/// Error: `Unable to stop port forwarding.`
		/// </summary>
		public const string CannotStopForwarding = "Unable to stop port forwarding.";

		/// <summary>
		/// Error: `Cannot change parameters that are being used for a session.`
		/// </summary>
		public const string ParametersInUse = "Cannot change parameters that are being used for a session.";

		/// <summary>
		/// Error: `The connection was closed by the server.`
		/// </summary>
		public const string ClosedByServer = "The connection was closed by the server.";

		/// <summary>
		/// Error: `The connection was aborted.`
		/// </summary>
		public const string ConnectionAborted = "The connection was aborted.";

		/// <summary>
		/// Error: `The connection was lost.`
		/// </summary>
		public const string ConnectionLost = "The connection was lost.";

		/// <summary>
		/// Error: `The SSH connection failed.`
		/// </summary>
		public const string ConnectionFailed = "The SSH connection failed.";

		/// <summary>
		/// Error: `Missing read state.`
		/// </summary>
		public const string MissingReadState = "Missing read state.";

		/// <summary>
		/// Error: `Cannot perform requested operation in current session state.`
		/// </summary>
		public const string InvalidSessionState = "Cannot perform requested operation in current session state.";

		/// <summary>
		/// Error: `Packet for non-existent channel received.`
		/// </summary>
		public const string NonExistentChannel = "Packet for non-existent channel received.";

		/// <summary>
		/// Error: `Requested service is not implemented.`
		/// </summary>
		public const string ServiceNotImplemented = "Requested service is not implemented.";

		/// <summary>
		/// Error: `Unexpected {0} message received.`
		/// </summary>
		public const string UnexpectedMessage = "Unexpected {0} message received.";

		/// <summary>
		/// Error: `Duplicate SSH_MSG_NEWKEYS received.`
		/// </summary>
		public const string DuplicateNewKeys = "Duplicate SSH_MSG_NEWKEYS received.";

		/// <summary>
		/// Error: `SSH_MSG_KEX_INIT was not the first packet.`
		/// </summary>
		public const string KexInitNotFirst = "SSH_MSG_KEX_INIT was not the first packet.";

		/// <summary>
		/// Error: `The session has already been connected.`
		/// </summary>
		public const string AlreadyConnected = "The session has already been connected.";

		/// <summary>
		/// Error: `Unsupported protocol version.`
		/// </summary>
		public const string UnsupportedProtocolVersion = "Unsupported protocol version.";

		/// <summary>
		/// Error: `Welcome message is too long.`
		/// </summary>
		public const string WelcomeMessageTooLong = "Welcome message is too long.";

		/// <summary>
		/// Error: `The client and the server have no common {0} algorithm.`
		/// </summary>
		public const string NoCommonAlgorithm = "The client and the server have no common {0} algorithm.";

		/// <summary>
		/// Error: `Negotiation failed.`
		/// </summary>
		public const string NegotiationFailed = "Negotiation failed.";

		/// <summary>
		/// Error: `The server key was rejected by the client.`
		/// </summary>
		public const string ServerKeyRejected = "The server key was rejected by the client.";

		/// <summary>
		/// Error: `Already authenticated.`
		/// </summary>
		public const string AlreadyAuthenticated = "Already authenticated.";

		/// <summary>
		/// Error: `Authentication is already in progress.`
		/// </summary>
		public const string AuthenticationInProgress = "Authentication is already in progress.";

		/// <summary>
		/// Error: `The user must change the password first.`
		/// </summary>
		public const string MustChangePassword = "The user must change the password first.";

		/// <summary>
		/// Error: `No suitable authentication method is supported. Supported methods: &apos;{0}&apos;.`
		/// </summary>
		public const string NoSuitableAuthenticationMethod = "No suitable authentication method is supported. Supported methods: '{0}'.";

		/// <summary>
		/// Error: `Interactive authentication announced but rejected.`
		/// </summary>
		public const string InteractiveAuthenticationRejected = "Interactive authentication announced but rejected.";

		/// <summary>
		/// Error: `Authentication was partially successful, but server requires additional authentication with: &apos;{0}&apos;.`
		/// </summary>
		public const string PartialAuthentication = "Authentication was partially successful, but server requires additional authentication with: '{0}'.";

		/// <summary>
		/// Error: `Authentication prompt &apos;{0}&apos; (pass {1}) cannot be answered programmatically. Use AuthenticationRequest event instead.`
		/// </summary>
		public const string PromptNotAnswerable = "Authentication prompt '{0}' (pass {1}) cannot be answered programmatically. Use AuthenticationRequest event instead.";

		/// <summary>
		/// Error: `Interactive authentication cannot continue due to missing request handler.`
		/// </summary>
		public const string MissingRequestHandler = "Interactive authentication cannot continue due to missing request handler.";

		/// <summary>
		/// Error: `Authentication canceled.`
		/// </summary>
		public const string AuthenticationCanceled = "Authentication canceled.";

		/// <summary>
		/// Error: `Authentication attempt rejected by the server.`
		/// </summary>
		public const string AuthenticationRejected = "Authentication attempt rejected by the server.";

		/// <summary>
		/// Error: `Either private key or password must be specified.`
		/// </summary>
		public const string KeyOrPasswordRequired = "Either private key or password must be specified.";

		/// <summary>
		/// Error: `Error while sending packet.`
		/// </summary>
		public const string SendError = "Error while sending packet.";

		/// <summary>
		/// Error: `Error while receiving data.`
		/// </summary>
		public const string ReceiveError = "Error while receiving data.";

		/// <summary>
		/// Error: `Host key algorithm mismatch.`
		/// </summary>
		public const string HostKeyAlgorithmMismatch = "Host key algorithm mismatch.";

		/// <summary>
		/// Error: `Server signature is not valid.`
		/// </summary>
		public const string InvalidServerSignature = "Server signature is not valid.";

		/// <summary>
		/// Error: `Missing algorithm.`
		/// </summary>
		public const string MissingAlgorithm = "Missing algorithm.";

		/// <summary>
		/// Error: `Unsupported host key algorithm.`
		/// </summary>
		public const string UnsupportedHostKeyAlgorithm = "Unsupported host key algorithm.";

		/// <summary>
		/// Error: `Unsupported hash algorithm.`
		/// </summary>
		public const string UnsupportedHashAlgorithm = "Unsupported hash algorithm.";

		/// <summary>
		/// Error: `Invalid Base-64 encoding.`
		/// </summary>
		public const string InvalidBase64 = "Invalid Base-64 encoding.";

		/// <summary>
		/// Error: `A supplied password or user name is incorrect.`
		/// </summary>
		public const string BadPasswordOrUserName = "A supplied password or user name is incorrect.";

		/// <summary>
		/// Error: `A supplied user name not accepted by the server.`
		/// </summary>
		public const string UserNameNotAccepted = "A supplied user name not accepted by the server.";

		/// <summary>
		/// Error: `Supplied credentials not accepted by the server.`
		/// </summary>
		public const string CredentialsNotAccepted = "Supplied credentials not accepted by the server.";

		/// <summary>
		/// Error: `A public key corresponding to the supplied private key was not accepted by the server or the user name is incorrect.`
		/// </summary>
		public const string PublicKeyNotAccepted = "A public key corresponding to the supplied private key was not accepted by the server or the user name is incorrect.";

		/// <summary>
		/// Error: `The password was not changed because the new password was not acceptable.`
		/// </summary>
		public const string NewPasswordNotAcceptable = "The password was not changed because the new password was not acceptable.";

		/// <summary>
		/// Error: `The password has not been changed. Either password changing was not supported, or the old password was bad.`
		/// </summary>
		public const string PasswordNotChanged = "The password has not been changed. Either password changing was not supported, or the old password was bad.";

		/// <summary>
		/// Error: `Password was changed but authentication was failed for another reason.`
		/// </summary>
		public const string PasswordChangedButFailed = "Password was changed but authentication was failed for another reason.";

		/// <summary>
		/// Error: `Server accepted public key without a signature.`
		/// </summary>
		public const string PublicKeyWithoutSignature = "Server accepted public key without a signature.";

		/// <summary>
		/// Error: `Unsupported GSSAPI mechanism.`
		/// </summary>
		public const string UnsupportedGssapiMechanism = "Unsupported GSSAPI mechanism.";

		/// <summary>
		/// Error: `The target hostname needs to be specified.`
		/// </summary>
		public const string TargetHostnameRequired = "The target hostname needs to be specified.";

		/// <summary>
		/// Error: `None of the specified GSSAPI algorithms is supported.`
		/// </summary>
		public const string NoSupportedGssapiAlgorithm = "None of the specified GSSAPI algorithms is supported.";

		/// <summary>
		/// Error: `GSSAPI authentication refused by the server.`
		/// </summary>
		public const string GssapiRefused = "GSSAPI authentication refused by the server.";

		/// <summary>
		/// Error: `GSSAPI authentication failed.`
		/// </summary>
		public const string GssapiFailed = "GSSAPI authentication failed.";

		/// <summary>
		/// Error: `Invalid decoder state.`
		/// </summary>
		public const string InvalidDecoderState = "Invalid decoder state.";

		/// <summary>
		/// Error: `Unexpected decoder error.`
		/// </summary>
		public const string UnexpectedDecoderError = "Unexpected decoder error.";

		/// <summary>
		/// Error: `Received a packet that is too long - {0} bytes.`
		/// </summary>
		public const string ReceivedPacketTooLong = "Received a packet that is too long - {0} bytes.";

		/// <summary>
		/// Error: `Attempt to send a packet that is too long - {0} bytes.`
		/// </summary>
		public const string SentPacketTooLong = "Attempt to send a packet that is too long - {0} bytes.";

		/// <summary>
		/// Error: `Received invalid packet.`
		/// </summary>
		public const string InvalidPacket = "Received invalid packet.";

		/// <summary>
		/// Error: `Received invalid data packet.`
		/// </summary>
		public const string InvalidDataPacket = "Received invalid data packet.";

		/// <summary>
		/// Error: `Message authentication code is invalid.`
		/// </summary>
		public const string InvalidMac = "Message authentication code is invalid.";

		/// <summary>
		/// Error: `The operation was not completed within the specified time limit.`
		/// </summary>
		public const string OperationTimedOut = "The operation was not completed within the specified time limit.";

		/// <summary>
		/// Error: `Rebex SFTP/SSH does not support FTP or FTP/SSL protocol. Use Rebex FTP/SSL component instead.`
		/// </summary>
		public const string FtpNotSupported = "Rebex SFTP/SSH does not support FTP or FTP/SSL protocol. Use Rebex FTP/SSL component instead.";

		/// <summary>
		/// Error: `Rebex SFTP/SSH does not support SMTP protocol. Use Rebex Secure Mail component instead.`
		/// </summary>
		public const string SmtpNotSupported = "Rebex SFTP/SSH does not support SMTP protocol. Use Rebex Secure Mail component instead.";

		/// <summary>
		/// Error: `The connection was closed by the server. Make sure you are connecting to an SSH or SFTP server.`
		/// </summary>
		public const string ClosedByServerNotSsh = "The connection was closed by the server. Make sure you are connecting to an SSH or SFTP server.";

		/// <summary>
		/// Error: `Timeout exceeded while waiting for welcome message. Make sure you are connecting to an SSH or SFTP server.`
		/// </summary>
		public const string WelcomeTimeout = "Timeout exceeded while waiting for welcome message. Make sure you are connecting to an SSH or SFTP server.";

		/// <summary>
		/// Error: `Unsupported compression stream.`
		/// </summary>
		public const string UnsupportedCompressionStream = "Unsupported compression stream.";

		/// <summary>
		/// Error: `Error while compressing data.`
		/// </summary>
		public const string CompressionError = "Error while compressing data.";

		/// <summary>
		/// Error: `Error while decompressing data.`
		/// </summary>
		public const string DecompressionError = "Error while decompressing data.";

		/// <summary>
		/// Error: `Error while decrypting data.`
		/// </summary>
		public const string DecryptionError = "Error while decrypting data.";

		/// <summary>
		/// Error: `Not connected to the server.`
		/// </summary>
		public const string NotConnected = "Not connected to the server.";

		/// <summary>
		/// Error: `Diffie-Hellman prime received from the server is considered weak.`
		/// </summary>
		public const string WeakDiffieHellmanPrime = "Diffie-Hellman prime received from the server is considered weak.";

		/// <summary>
		/// Error: `Error while checking server key.`
		/// </summary>
		public const string ServerKeyCheckError = "Error while checking server key.";

		/// <summary>
		/// Error: `The {0}&apos;s RSA key ({1} bits) is weaker than expected minimum ({2} bits).`
		/// </summary>
		public const string WeakRsaKey = "The {0}'s RSA key ({1} bits) is weaker than expected minimum ({2} bits).";

		/// <summary>
		/// Error: `Private key is not supported by the server.`
		/// </summary>
		public const string PrivateKeyNotSupported = "Private key is not supported by the server.";


		/// <summary>
		/// The private constructor stops the class from being instantiated, so its const members
		/// are reached only through the type name.
		/// </summary>
		private SshErrorMessages()
		{
		}
	}
}
