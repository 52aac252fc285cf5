namespace galnovex
{
	/// <summary>
	/// TLS 1.3 handshake message type, valued by its wire code (RFC 8446, 4). The pseudo
	/// types mark internal messages and take codes 240 to 247, which no real message uses.
	/// </summary>
	internal enum zutnx : byte
	{
		/// <summary>No message type set.</summary>
		oqqzw = 0,

		/// <summary>ClientHello.</summary>
		qdqfo = 1,

		/// <summary>ServerHello.</summary>
		xqjsn = 2,

		/// <summary>NewSessionTicket.</summary>
		wizja = 4,

		/// <summary>EndOfEarlyData.</summary>
		ojphf = 5,

		/// <summary>EncryptedExtensions.</summary>
		voxnn = 8,

		/// <summary>Certificate.</summary>
		mitwd = 11,

		/// <summary>CertificateRequest.</summary>
		mpvzw = 13,

		/// <summary>CertificateVerify.</summary>
		nafnd = 15,

		/// <summary>Finished.</summary>
		avyph = 20,

		/// <summary>KeyUpdate.</summary>
		eymap = 24,

		/// <summary>Pseudo message.</summary>
		npygr = 240,

		/// <summary>Pseudo message.</summary>
		xmrct = 241,

		/// <summary>Pseudo message.</summary>
		qolic = 242,

		/// <summary>Pseudo message.</summary>
		zeiaf = 243,

		/// <summary>Pseudo message.</summary>
		vmduk = 244,

		/// <summary>Pseudo message.</summary>
		cjkom = 245,

		/// <summary>Pseudo message.</summary>
		kwtbi = 246,

		/// <summary>Pseudo message.</summary>
		ietef = 247,
	}
}
