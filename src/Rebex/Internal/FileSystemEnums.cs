using System;

namespace Rebex.Internal
{
	/// <summary>
	/// Access requested when opening a file.
	/// </summary>
	[Flags]
	internal enum NodeAccess : int
	{
		Read = 1,
		Write = 2,
		ReadWrite = 3,
	}

	/// <summary>
	/// Mode used when opening a file.
	/// </summary>
	internal enum NodeOpenMode : int
	{
		CreateNew = 1,
		Create = 2,
		Open = 3,
		OpenOrCreate = 4,
		Truncate = 5,
	}
}
