namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Alternatives of the GeneralName CHOICE (RFC 5280, section 4.2.1.6); each value is the
	/// context tag number of its alternative.
	/// </summary>
	internal enum GeneralNameType
	{
		OtherName = 0,
		Rfc822Name = 1,
		DnsName = 2,
		DirectoryName = 4,
		UniformResourceIdentifier = 6,
		IPAddress = 7,
	}
}
