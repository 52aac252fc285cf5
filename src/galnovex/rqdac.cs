/*
 * State of a transfer, as TransferEventArgs reports it.
 * 1 is unnamed, so casting 1 gives a value that matches no member.
 */
namespace galnovex
{
	enum rqdac : int
	{
		tcwly = 0,
		jozeb = 2,
		hwdgb = 3,
	}
}
