namespace galnovex
{
	/// <summary>
	/// TLS 1.3 handshake state. 0 means no state yet. Client states run from 1 to 9 and server
	/// states from 10 to 18; callers rely on 4 being the client's wait for Finished and 5 its
	/// wait for CertificateRequest or Certificate.
	/// </summary>
	internal enum zfcqq
	{
		/// <summary>No state yet.</summary>
		hhjmn = 0,

		/// <summary>Client: start, sending ClientHello.</summary>
		wkbii = 1,

		/// <summary>Client: waiting for ServerHello.</summary>
		hcjsb = 2,

		/// <summary>Client: waiting for EncryptedExtensions.</summary>
		btxld = 3,

		/// <summary>Client: waiting for the server Finished.</summary>
		tptee = 4,

		/// <summary>Client: waiting for CertificateRequest or Certificate.</summary>
		rhfnk = 5,

		/// <summary>Client: waiting for Certificate.</summary>
		uvzmw = 6,

		/// <summary>Client: waiting for CertificateVerify.</summary>
		detwk = 7,

		/// <summary>Client: connected.</summary>
		lvsbt = 8,

		/// <summary>Client: failed.</summary>
		mridd = 9,

		/// <summary>Server: start, waiting for ClientHello.</summary>
		gxtoq = 10,

		/// <summary>Server: ClientHello received.</summary>
		ezidm = 11,

		/// <summary>Server: negotiated, waiting for the client's second flight.</summary>
		xsopr = 12,

		/// <summary>Server: waiting for the client Certificate.</summary>
		lmfcn = 13,

		/// <summary>Server: waiting for the client CertificateVerify.</summary>
		hmwhi = 14,

		/// <summary>Server: waiting for EndOfEarlyData.</summary>
		rkhcw = 15,

		/// <summary>Server: waiting for the client Finished.</summary>
		kdiyt = 16,

		/// <summary>Server: connected.</summary>
		wuzot = 17,

		/// <summary>Server: failed.</summary>
		rwrpu = 18,
	}
}
