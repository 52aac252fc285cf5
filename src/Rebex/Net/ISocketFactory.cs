/*
 * Creates sockets of one kind, so a caller holding a socket can make more like it.
 */
namespace Rebex.Net
{
	/// <summary>
	/// Creates sockets.
	/// </summary>
	public interface ISocketFactory
	{
		/// <summary>Creates a new socket.</summary>
		ISocket CreateSocket();
	}
}
