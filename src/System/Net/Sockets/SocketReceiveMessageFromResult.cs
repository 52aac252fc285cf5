/*
 * Carries the result of one receive-message-from call: the byte count, the socket flags, the
 * sender's endpoint and the packet information.
 */
using System.Net;

namespace System.Net.Sockets
{
	internal struct SocketReceiveMessageFromResult
	{
		public int ReceivedBytes;

		public SocketFlags SocketFlags;

		public EndPoint RemoteEndPoint;

		public IPPacketInformation PacketInformation;
	}
}
