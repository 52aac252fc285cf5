namespace Rebex.IO
{
	/// <summary>
	/// Step of walking a directory hierarchy.
	/// </summary>
	public enum TraversingState
	{
		/// <summary>The hierarchy is being retrieved.</summary>
		HierarchyRetrieving = 1,

		/// <summary>The hierarchy was retrieved.</summary>
		HierarchyRetrieved = 2,

		/// <summary>A directory is being retrieved.</summary>
		DirectoryRetrieving = 3,

		/// <summary>A directory was retrieved.</summary>
		DirectoryRetrieved = 4,
	}
}
