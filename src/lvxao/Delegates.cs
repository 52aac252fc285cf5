/*
 * Delegate shapes for callbacks: async segment work, connecting to an endpoint, credential checks,
 * session error handling and a generic input-to-result projection.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace lvxao {
	internal delegate Task<int> SegmentOperation<T>(ArraySegment<T> segment);

	internal delegate Task<jekip> ConnectCallback(EndPoint targetEndPoint);

	internal delegate Task<bool> CredentialValidator(string username, string password);

	internal delegate bool SessionErrorHandler(ozdvv log, int sessionObjectId, Exception error);

	internal delegate TResult Projection<TInput, TResult>(TInput input);
}
