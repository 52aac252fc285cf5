namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Helpers shared by extension parsers.
	/// </summary>
	internal static class SerializationHelper
	{
		/// <summary>
		/// True when the reader has no bytes left, so no trailing data followed the parsed value.
		/// </summary>
		public static bool AllBytesAreRead(BigEndianDataReader reader)
		{
			return reader.Remaining == 0;
		}
	}
}
