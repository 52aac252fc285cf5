using System;

namespace galnovex
{
	/// <summary>
	/// Thrown when received or parsed data does not have the expected format.
	/// </summary>
	internal class rffyv : FormatException
	{
		public rffyv(string message)
			: base(message)
		{
		}
	}
}
