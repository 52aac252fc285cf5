/*
 * Method attribute carrying three boolean flags, all false unless set by name.
 */
using System;

namespace galnovex
{
	[AttributeUsage(AttributeTargets.Method)]
	internal class imfzz : Attribute
	{
		public bool fkupp;

		public bool fkzjk;

		public bool uxsdh;

		public imfzz()
		{
			fkupp = false;
			fkzjk = false;
			uxsdh = false;
		}
	}
}
