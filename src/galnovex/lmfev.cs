/*
 * Log target of a connection: its level, plain messages, and messages with a span of bytes.
 */
namespace galnovex
{
	/// <summary>
	/// The two writes share a level and two strings. pmgzg additionally takes a byte array with two
	/// ints, apparently an offset and a count into it.
	/// </summary>
	internal interface lmfev
	{
		Rebex.LogLevel Level { get; }

		void okazy(Rebex.LogLevel p0, string p1, string p2);

		void pmgzg(Rebex.LogLevel p0, string p1, string p2, byte[] p3, int p4, int p5);
	}
}
