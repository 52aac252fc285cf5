using System;

namespace galnovex
{
	/// <summary>
	/// Thrown when text or a message cannot be parsed.
	/// </summary>
	internal class rffyv : FormatException
	{
		public rffyv(string message)
			: base(message)
		{
		}
	}
}
