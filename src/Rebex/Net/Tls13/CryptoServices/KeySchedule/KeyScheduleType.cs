namespace Rebex.Net.Tls13.CryptoServices.KeySchedule
{
	/// <summary>
	/// Stage of the TLS 1.3 key schedule a set of secrets belongs to.
	/// </summary>
	public enum KeyScheduleType
	{
		/// <summary>No stage.</summary>
		None = 0,

		/// <summary>Early (0-RTT) traffic secrets.</summary>
		EarlyData = 1,

		/// <summary>Handshake traffic secrets.</summary>
		Handshake = 2,

		/// <summary>Handshake traffic secrets without the application secrets derived yet.</summary>
		HandshakeLimited = 3,

		/// <summary>Handshake traffic secrets together with the application secrets encryptor.</summary>
		HandshakeWithAppSecretsEncryptor = 4,

		/// <summary>Application traffic secrets.</summary>
		Application = 5,
	}
}
