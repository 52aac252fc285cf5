namespace Rebex.Net
{
	/// <summary>
	/// Kind of SSH authentication agent.
	/// </summary>
	public enum SshAuthenticationAgentType
	{
		/// <summary>Pageant reached through its named pipe.</summary>
		Pageant = 0,

		/// <summary>Pageant reached through window messages.</summary>
		LegacyPageant = 1,

		/// <summary>The OpenSSH agent.</summary>
		OpenSsh = 2,
	}
}
