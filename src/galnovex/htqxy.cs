namespace galnovex
{
	/// <summary>
	/// Process-wide switches. They are static mutable fields, so a change affects every connection.
	/// </summary>
	internal static class htqxy
	{
		// If true, ThrowIfTokenCanceled will not throw exception if token was canceled,
		//  but if cancel was set in operation.
		public static bool gdzcc = true;

		// IdempotentList<T> in IdempotentListExtensions
		// if true, connection is closed when potentialDuplicitMessage is detected
		public static bool bqmgj = true;

		// obsolete
		public static bool wggwl = true;

		// rsadecrypter changes:
		//   dotnet4.5: decrypt with existing rsaParameters -> throws CryptographicException
		//    dotnet4.5 && windows7: exception is CryptographicException: parameters not valid for this algorithm.
		public static bool japfe = true;

		// With ssllabs it throws in HandshakeRecordWrapped ones in a while
		public static bool ebmtd = true;

		// Write file with specific record protocol protection as tmp/*.bin.
		public static bool zihfp = false;

		// Fake EDCSA certificate for server as special flag in ENI code. (only for debug)
		public static bool yzzij = false;

		// disable all nagle's algorithm in Client (not only in KeyUpdate)
		// 990 has 34.6s and 7078 has 239.5s
		public static bool nywzf = false;

		// TLS 1.3 alert needed after client handshake with OpenSSL
		// Reply ofter error ( that has no valid alert )  with protocol_version alert
		public static bool aylzo = true;

		// During testing 1.3 TlsPerformanceTest.Test_CombinationOptions Test_CombinationCounters failed with:
		// Tls13 connection: TimeoutException: The asynchronous operation has timed out.
		// Console output contained 'TlsSessionStateManager has to be replaced by lambda'
		// If true use; else throws NullReferenceException
		public static bool yxqbt = true;

		// TLS 1.3: a null collection is iterated as an empty one.
		public static bool ichqm = true;
	}
}
