namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Names of the system certificate stores.
	/// </summary>
	public enum CertificateStoreName
	{
		/// <summary>Personal certificates (the "My" store).</summary>
		My,

		/// <summary>Directly trusted people and resources.</summary>
		TrustedPeople,

		/// <summary>Certificates of other users.</summary>
		AddressBook,
	}
}
