/*
 * Byte-sized enumeration whose members take the consecutive values 20 through 23.
 */
namespace galnovex
{
	internal enum atiti : byte
	{
		ipykn = 20,
		iezwg,
		ojmdz,
		wjzav
	}
}
