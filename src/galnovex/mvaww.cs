/*
 * What reading one record gave: rqqst a whole record, ngaii a record still missing bytes, zgpoe
 * no record (at most leftover bytes).
 */
namespace galnovex
{
	internal enum mvaww : int
	{
		nfaqw = 0,
		rqqst = 1,
		ngaii = 2,
		zgpoe = 3,
	}
}
