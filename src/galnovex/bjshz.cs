/*
 * Four-valued mode, numbered zero to three, that hqhmq's ytuli method takes.
 */
namespace galnovex
{
	internal enum bjshz
	{
		bmiud,
		bptku,
		houqn,
		dfueu
	}
}
