namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Wire form of the OID filters (RFC 8446, 4.2.5): a two-byte length of the filter list, then
	/// for each filter a one-byte OID length, the OID, a two-byte values length and the values.
	/// </summary>
	internal partial class OidFiltersExtension
	{
		private int GetFiltersLength()
		{
			int length = 0;
			foreach (OidFilter filter in Filters)
			{
				length += 1 + filter.CertificateExtensionOid.Count + 2 + filter.CertificateExtensionValues.Count;
			}
			return length;
		}

		protected override ushort GetDataLength()
		{
			return checked((ushort)(2 + GetFiltersLength()));
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(GetDataLength());
			writer.Write((ushort)GetFiltersLength());
			foreach (OidFilter filter in Filters)
			{
				writer.Write(checked((byte)filter.CertificateExtensionOid.Count));
				buffercopy.ByteCopy(writer, filter.CertificateExtensionOid);
				writer.Write(checked((ushort)filter.CertificateExtensionValues.Count));
				buffercopy.ByteCopy(writer, filter.CertificateExtensionValues);
			}
		}
	}
}
