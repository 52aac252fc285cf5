/*
 * Blocking socket calls: timeout, polling, receive, send and close.
 */
namespace galnovex
{
	/// <summary>
	/// This is a minimal stream surface for timeout, receive, send and close. The Receive and Send
	/// counts use the usual offset and count convention.
	/// </summary>
	internal interface smfqn
	{
		int Timeout { get; set; }

		bool xlxfq(int p0);

		int Receive(byte[] buffer, int offset, int count);

		int Send(byte[] buffer, int offset, int count);

		void Close();
	}
}
