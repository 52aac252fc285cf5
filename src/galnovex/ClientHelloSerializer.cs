namespace galnovex
{
	internal class ClientHelloSerializer : mhjfo<jklav>
	{
		protected override void mufvw(ddacc writer, jklav message)
		{
			writer.qisrb((ushort)message.mzcge);
			nabgr.zdcua(writer, message.bdqis);
			writer.knwvg((byte)message.nityq.Length);
			nabgr.zdcua(writer, message.nityq);
			// The length field is in bytes, so it is twice the suite count.
			writer.qisrb((ushort)(message.vqkxd.Length * 2));
			using (twqcv<ushort>.czoeb enumerator = message.vqkxd.innkr())
			{
				while (enumerator.MoveNext())
				{
					ushort current = enumerator.Current;
					writer.qisrb(current);
				}
			}
			// The compression-methods length is always written as 1, whatever message.CompressionMethods holds.
			writer.knwvg(1);
			nabgr.zdcua(writer, message.CompressionMethods);
			ltjvf(writer, message);
			if (message.OriginalPreSharedKeyExtension.HasValue)
			{
				// If OriginalPreSharedKeyExtension has a value, the writer's eyniv is reduced by that value's apdso()
				// after the extensions.
				writer.eyniv -= message.OriginalPreSharedKeyExtension.Value().apdso();
			}
		}
	}
}
