/*
 * Protocol version as written on the wire (major byte, minor byte): 769 is 3.1 (TLS 1.0) up to
 * 772, 3.4 (TLS 1.3).
 */
namespace galnovex
{
	/// <summary>
	/// tfphy (0) is what default(wiwjy) yields, so an unset field reads as tfphy rather than as one
	/// of the non-zero members.
	/// </summary>
	internal enum wiwjy : ushort
	{
		tfphy = 0,
		xapra = 769,
		aigko = 770,
		sdien = 771,
		vdfqy = 772,
	}
}
