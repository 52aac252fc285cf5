/*
 * Writes nothing, because a doegy has an empty body and hhuez reads none.
 */
namespace galnovex
{
	internal class EndOfEarlyDataSerializer : mhjfo<doegy>
	{
		protected override void mufvw(ddacc writer, doegy message)
		{
		}
	}
}
