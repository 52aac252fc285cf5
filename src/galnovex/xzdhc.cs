/*
 * How far an algorithm can be used here: flhef not at all, omefq fully, jevba only in part (an
 * ECDH key whose raw shared secret cannot be taken out).
 */
namespace galnovex
{
	internal enum xzdhc : int
	{
		flhef = 0,
		omefq = 1,
		jevba = 2,
	}
}
