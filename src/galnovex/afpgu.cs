/*
 * Enumerates three distinct cases, numbered zero through two by default.
 */
namespace galnovex
{
	internal enum afpgu
	{
		oyudo,
		rsipv,
		yqkrm
	}
}
