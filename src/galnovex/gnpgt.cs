/*
 * String-keyed operations that build nyrvn and zezth objects from strings, act on single keys,
 * store or fetch wtyes values per key, and assign new string values.
 */
using Rebex;

namespace galnovex
{
	internal interface gnpgt
	{
		nyrvn bsyfm(string restrictions, string state);

		zezth oypvy(string filter, gxxyw subsystem, srema responseTransform);

		void evnzp(string filter);

		void mbigm(string key);

		void nkpww(string key);

		wtyes dmhdt(string key);

		void oirxd(string key, wtyes tempStorage);

		void vpvez(string key, string newValue);

		void wothv(string key, string newValue);

		skrwo nnbky();
	}
}
