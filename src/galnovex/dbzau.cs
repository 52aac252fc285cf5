/*
 * Exposes an int size and two methods that each read from an input buffer and write to an output
 * buffer at given offsets.
 */
namespace galnovex
{
	internal interface dbzau
	{
		int vtisu { get; }

		void lbine(byte[] input, int inputOffset, byte[] output, int outputOffset);

		void keylg(byte[] input, int inputOffset, byte[] output, int outputOffset);
	}
}
