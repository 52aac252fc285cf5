namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Kind of an X.509 GeneralName, valued by its context tag (RFC 5280, 4.2.1.6).
	/// </summary>
	public enum GeneralNameType
	{
		/// <summary>otherName [0].</summary>
		OtherName = 0,

		/// <summary>rfc822Name [1], an e-mail address.</summary>
		Rfc822Name = 1,

		/// <summary>dNSName [2].</summary>
		DnsName = 2,

		/// <summary>directoryName [4], a distinguished name.</summary>
		DirectoryName = 4,

		/// <summary>uniformResourceIdentifier [6].</summary>
		UniformResourceIdentifier = 6,

		/// <summary>iPAddress [7].</summary>
		IPAddress = 7,
	}
}
