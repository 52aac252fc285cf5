/*
 * The hello extension types read by the TLS up to 1.2 messages.
 */
namespace galnovex
{
	/// <summary>
	/// Declaration order differs from value order: gemfx (65281) is listed before smaller values,
	/// and knlaq (0) comes last. The int type allows values above the byte and ushort ranges used
	/// by other enums here.
	/// </summary>
	internal enum uxwrl : int
	{
		yexdl = 10,
		exjvg = 11,
		uijal = 13,
		gemfx = 65281,
		gqxrh = 16,
		uxpmc = 23,
		knlaq = 0,
	}
}
