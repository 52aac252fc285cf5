/*
 * Three-member enumeration that hqhmq passes as the usage argument of its certificate checks.
 */
using System.Net.Sockets;
using Rebex;
using Rebex.IO.FileSystem;
using Rebex.Net;

namespace galnovex
{
	internal enum ectur
	{
		yjgtu,
		lqnch,
		dkeav
	}
}
