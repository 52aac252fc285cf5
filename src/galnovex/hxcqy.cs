/*
 * Single-method contract that returns a byte array.
 */
namespace galnovex
{
	internal interface hxcqy
	{
		byte[] qkdye();
	}
}
