namespace Rebex.IO
{
	/// <summary>
	/// How a path pattern is matched while walking a directory tree.
	/// </summary>
	public enum TraversalMode
	{
		/// <summary>Matching files in the given directory only.</summary>
		MatchFilesShallow = 1,

		/// <summary>Matching files in the directory and all its subdirectories.</summary>
		MatchFilesDeep = 2,
	}
}
