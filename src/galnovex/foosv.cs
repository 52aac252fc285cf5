/*
 * Socket-like contract with a property and two methods over a buffer range, one of which takes a
 * uldfi callback. It also has a method that returns an int.
 */
using System.Net.Sockets;

namespace galnovex
{
	internal interface foosv
	{
		lpkhk owbnx { get; }

		void mpvxl(byte[] buffer, int offset, int count, uldfi callback);

		int znyna(byte[] buffer, int offset, int count);

		int jtqeh();
	}
}
