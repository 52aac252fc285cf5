namespace FileServerCore
{
	/// <summary>
	/// Step of a batch file operation; mapped onto the Rebex.IO progress states.
	/// </summary>
	public enum BatchOperationStep
	{
		/// <summary>No step.</summary>
		None = 0,

		/// <summary>The hierarchy is being retrieved.</summary>
		HierarchyRetrieving = 1,

		/// <summary>The hierarchy was retrieved.</summary>
		HierarchyRetrieved = 2,

		/// <summary>A directory is being retrieved.</summary>
		DirectoryRetrieving = 3,

		/// <summary>A directory was retrieved.</summary>
		DirectoryRetrieved = 4,

		/// <summary>A file is being processed.</summary>
		FileProcessing = 5,

		/// <summary>A directory is being processed.</summary>
		DirectoryProcessing = 6,

		/// <summary>A file was transferred.</summary>
		FileTransferred = 7,

		/// <summary>A file was deleted.</summary>
		FileDeleted = 8,

		/// <summary>A directory was deleted.</summary>
		DirectoryDeleted = 9,

		/// <summary>A block of data was processed.</summary>
		DataBlockProcessed = 10,

		/// <summary>The operation is complete.</summary>
		Completed = 11,
	}
}
