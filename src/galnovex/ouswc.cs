/*
 * Channel bindings of a connection: getting one by specification or type, and asking whether
 * it can be had.
 */
namespace galnovex
{
	internal interface ouswc
	{
		Rebex.Security.Authentication.ChannelBinding cvptj(ChannelBindingSpecification p0);

		bool crhvw(ChannelBindingSpecification p0);

		Rebex.Security.Authentication.ChannelBinding GetChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType);

		bool HasChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType);
	}
}
