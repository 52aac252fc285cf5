namespace Rebex.IO
{
	/// <summary>
	/// Action a transfer item takes part in.
	/// </summary>
	public enum TransferAction
	{
		/// <summary>Listing a directory.</summary>
		Listing = 1,

		/// <summary>Uploading.</summary>
		Uploading = 2,

		/// <summary>Downloading.</summary>
		Downloading = 3,

		/// <summary>Deleting.</summary>
		Deleting = 4,
	}
}
