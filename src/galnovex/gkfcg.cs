/*
 * Turns byte data with iqquu options into one of four different result types.
 */
namespace galnovex
{
	internal interface gkfcg
	{
		lcfgo hnacc(byte[] data, iqquu options);

		okbzb udmvy(byte[] data, iqquu options);

		tkgch ezhkl(byte[] data, iqquu options);

		oqpby hfone(byte[] data, iqquu options);
	}
}
