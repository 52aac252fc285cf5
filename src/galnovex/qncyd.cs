/*
 * Marks a connection log writer made by npfdn: npfdn itself and the child writers its factory
 * methods return.
 */
namespace galnovex
{
	internal interface qncyd
	{
	}
}
