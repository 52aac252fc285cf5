namespace Rebex.IO
{
	/// <summary>
	/// Kind of a file system item.
	/// </summary>
	public enum ItemType
	{
		/// <summary>A file.</summary>
		File = 1,

		/// <summary>A directory.</summary>
		Directory = 2,
	}
}
