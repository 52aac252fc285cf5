namespace Rebex.IO
{
	/// <summary>
	/// Step of a multi-file delete.
	/// </summary>
	public enum DeleteProgressState
	{
		/// <summary>A file is being deleted.</summary>
		FileDeleting = 1,

		/// <summary>A file was deleted.</summary>
		FileDeleted = 2,

		/// <summary>A directory is being processed.</summary>
		DirectoryProcessing = 3,

		/// <summary>A directory was deleted.</summary>
		DirectoryDeleted = 4,

		/// <summary>The delete is complete.</summary>
		DeleteCompleted = 5,
	}
}
