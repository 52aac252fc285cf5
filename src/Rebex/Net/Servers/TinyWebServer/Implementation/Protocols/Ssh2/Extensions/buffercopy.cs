namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Copies bytes to writers.
	/// </summary>
	internal static class buffercopy
	{
		/// <summary>
		/// Writes the viewed bytes, as they are, to the writer.
		/// </summary>
		public static void ByteCopy(BigEndianDataWriter writer, galnovex.twqcv<byte> bytes)
		{
			if (bytes.Count > 0)
			{
				writer.BaseStream.Write(bytes.yqnzg, bytes.yuhze, bytes.Count);
			}
		}
	}
}
