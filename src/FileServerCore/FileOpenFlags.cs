using System;

namespace FileServerCore
{
	/// <summary>
	/// Access a file handle was opened with.
	/// </summary>
	[Flags]
	public enum FileOpenFlags
	{
		/// <summary>Reading.</summary>
		Read = 1,

		/// <summary>Writing.</summary>
		Write = 2,
	}
}
