/*
 * Declares callback shapes for handling array segments synchronously or asynchronously, an
 * endpoint connector with cancellation, and a four-int value struct.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Rebex.Internal
{
	internal delegate int SegmentReadHandler<T>(ArraySegment<T> segment);

	internal delegate int SegmentWriteHandler<T>(ArraySegment<T> segment);

	internal delegate Task<int> AsyncSegmentHandler<T>(ArraySegment<T> segment);

	internal delegate feenh EndPointConnector(EndPoint remoteEndPoint, CancellationToken ct);

	internal struct IntQuadruple
	{
		public int First;
		public int Second;
		public int Third;
		public int Fourth;
	}
}
