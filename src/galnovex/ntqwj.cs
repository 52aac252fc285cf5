/*
 * Error raised when received protocol data is malformed: a length or a value that does not fit
 * the message being read.
 */
using System;

namespace galnovex
{
	internal class ntqwj : Exception
	{
		public ntqwj(string message)
			: base(message)
		{
		}
	}
}
