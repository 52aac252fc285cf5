namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Handshake message an extension is carried in, valued by its handshake type code.
	/// </summary>
	public enum ExtensionDirection
	{
		/// <summary>ClientHello.</summary>
		ClientHello = 1,
	}
}
