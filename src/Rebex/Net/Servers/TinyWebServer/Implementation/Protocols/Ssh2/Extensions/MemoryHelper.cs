namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Memory helpers.
	/// </summary>
	internal static class MemoryHelper
	{
		/// <summary>
		/// Sets the viewed bytes to zero.
		/// </summary>
		public static void Clear(galnovex.twqcv<byte> bytes)
		{
			if (bytes.Count > 0)
			{
				System.Array.Clear(bytes.yqnzg, bytes.yuhze, bytes.Count);
			}
		}
	}
}
