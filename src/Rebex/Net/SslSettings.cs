/*
 * Settings a socket or stream hands to its certificate validation: each owner derives its own
 * settings and says which channel binding, if any, the settings request.
 */
using galnovex;

namespace Rebex.Net
{
	/// <summary>
	/// Settings associated with a TLS socket or stream.
	/// </summary>
	public abstract class SslSettings
	{
		/// <summary>
		/// The channel binding these settings request, or null when they request none.
		/// </summary>
		internal abstract ChannelBindingSpecification GetChannelBindingSpecification();
	}
}
