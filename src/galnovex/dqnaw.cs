/*
 * Accepts a socket, and records log messages with a level and an exception.
 */
using System;
using System.Net.Sockets;
using Rebex;

namespace galnovex
{
	internal interface dqnaw
	{
		void fqlbe(Socket socket);

		void iwvro(LogLevel level, string message, Exception exception);
	}
}
