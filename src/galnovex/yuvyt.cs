/*
 * Something the TLS channel sends or receives (handshake flight, record to write, queued work);
 * flznx hands it to the matching method of the channel, which does the work.
 */
using System.Threading.Tasks;

namespace galnovex
{
	internal interface yuvyt
	{
		Task flznx(qinkx visitor);
	}
}
