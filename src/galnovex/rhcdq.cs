/*
 * Lets certificate validation reach the socket or stream that owns it: whether anyone handles
 * its validation event, raising that event, and the owner's settings.
 */
namespace galnovex
{
	internal interface rhcdq
	{
		bool pnaqo { get; }

		void wuipt(Rebex.Net.SslCertificateValidationEventArgs p0);

		Rebex.Net.SslSettings drgsf { get; }
	}
}
