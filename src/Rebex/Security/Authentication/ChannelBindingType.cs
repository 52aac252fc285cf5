namespace Rebex.Security.Authentication
{
	/// <summary>
	/// Specifies the kind of TLS channel binding (RFC 5929).
	/// </summary>
	public enum ChannelBindingType
	{
		/// <summary>tls-unique: the first Finished message of the latest handshake.</summary>
		TlsUnique = 1,

		/// <summary>tls-server-end-point: the hash of the server's certificate.</summary>
		TlsServerEndPoint = 2,
	}
}
