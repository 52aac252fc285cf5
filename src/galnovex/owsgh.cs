/*
 * The product (licence) check that the TLS sockets run before their first negotiation. This
 * library holds no licence key and no licence data, so the check always refuses: buubg throws
 * ndyyn for every product, and the sockets turn that into a TlsException.
 */
namespace galnovex
{
	internal static class owsgh
	{
		public static fdgjq buubg(pljrc product)
		{
			throw new ndyyn("No valid license key was found for this product.");
		}
	}
}
