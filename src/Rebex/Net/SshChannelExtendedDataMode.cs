namespace Rebex.Net
{
	/// <summary>
	/// How an SSH channel treats extended data (stderr). The values are named by the constants of
	/// the code that uses them, such as 2 (kept separate) and 42 (merged into the data).
	/// </summary>
	public enum SshChannelExtendedDataMode
	{
	}
}
