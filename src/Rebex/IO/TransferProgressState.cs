namespace Rebex.IO
{
	/// <summary>
	/// Step of a multi-file transfer.
	/// </summary>
	public enum TransferProgressState
	{
		/// <summary>A file is being transferred.</summary>
		FileTransferring = 1,

		/// <summary>A file was transferred.</summary>
		FileTransferred = 2,

		/// <summary>A directory is being processed.</summary>
		DirectoryProcessing = 3,

		/// <summary>A block of data was transferred.</summary>
		DataBlockProcessed = 4,

		/// <summary>The transfer is complete.</summary>
		TransferCompleted = 5,
	}
}
