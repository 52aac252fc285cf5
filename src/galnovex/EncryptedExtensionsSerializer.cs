/*
 * Writes a nimti as its extensions only, through ltjvf.
 */
namespace galnovex
{
	internal class EncryptedExtensionsSerializer : mhjfo<nimti>
	{
		protected override void mufvw(ddacc writer, nimti message)
		{
			ltjvf(writer, message);
		}
	}
}
