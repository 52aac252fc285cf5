namespace galnovex
{
	/// <summary>
	/// Kind of a file system error; 0 means no error was recognised.
	/// </summary>
	internal enum itybv
	{
		/// <summary>The path is not valid or was not found.</summary>
		ghixo = 1,

		/// <summary>The item already exists.</summary>
		ngdbo = 2,

		/// <summary>The item is in use.</summary>
		uionr = 3,

		/// <summary>The path or name has an invalid form.</summary>
		pszzw = 4,

		/// <summary>An argument is not valid.</summary>
		wiljy = 5,

		/// <summary>Access is denied.</summary>
		xxwxu = 6,

		/// <summary>The directory is not empty.</summary>
		ptpfd = 7,

		/// <summary>Reading from a file failed.</summary>
		zxhxy = 8,

		/// <summary>Writing to a file failed.</summary>
		actay = 9,

		/// <summary>Seeking in a file failed.</summary>
		cywka = 10,
	}
}
