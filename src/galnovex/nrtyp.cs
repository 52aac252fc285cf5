/*
 * A secured socket: plain socket calls together with the TLS state of the connection.
 */
namespace galnovex
{
	/// <summary>
	/// This combines plain socket calls with TLS state such as the session, cipher, certificate
	/// chains and parameters on one object, so callers can use it wherever they would use a socket.
	/// </summary>
	internal interface nrtyp : ouswc, System.IDisposable, kxhcr
	{
		System.Net.Sockets.Socket cmyaw {get;}

		int Timeout {get; set;}

		int uaifb {get; set;}

		int amceg {get; set;}

		System.Net.EndPoint RemoteEndPoint {get;}

		System.Net.EndPoint LocalEndPoint {get;}

		Rebex.Net.SocketInformation Information {get;}

		bool Connected {get;}

		int Available {get;}

		string uxswn {get;}

		Rebex.Net.TlsSession jedyb {get;}

		Rebex.Net.TlsCipher dtujg {get;}

		byte[] xzoxv();

		string pqdov {get;}

		/// <summary>
		/// eixil returns the TLS version inside enxxq, the same wrapper ndybg.kbcei uses to carry
		/// an error, so the result may hold an error instead of a version.
		/// </summary>
		enxxq<Rebex.Net.TlsVersion> eixil();

		Rebex.Security.Certificates.CertificateChain rkphk {get;}

		Rebex.Security.Certificates.CertificateChain fcczv {get;}

		bool wprks {get;}

		Rebex.Net.TlsConnectionEnd mlypv {get;}

		Rebex.Net.TlsCompressionMethod tnobs {get;}

		Rebex.Net.TlsParameters ogazm {get; set;}

		Rebex.ILogWriter uzabu {get; set;}

		Rebex.Net.SocketState GetConnectionState();

		/// <summary>
		/// microSeconds counts microseconds, so a one-second wait is 1000000.
		/// </summary>
		bool Poll(int microSeconds, Rebex.Net.SocketSelectMode mode);

		int lnwxk(byte[] p0);

		int vvlqh(byte[] p0, System.Net.Sockets.SocketFlags p1);

		int ydnaf(byte[] p0, int p1, System.Net.Sockets.SocketFlags p2);

		/// <summary>
		/// Send and Receive with offset and size work on size bytes starting at offset within
		/// buffer.
		/// </summary>
		int Send(byte[] buffer, int offset, int size);

		/// <summary>
		/// mmclh and epgok take an ArraySegment, which carries its own array, offset and count in
		/// place of separate parameters.
		/// </summary>
		int mmclh(System.ArraySegment<byte> p0);

		int gobql(byte[] p0);

		int zkeva(byte[] p0, System.Net.Sockets.SocketFlags p1);

		int nqkjn(byte[] p0, int p1, System.Net.Sockets.SocketFlags p2);

		int Receive(byte[] buffer, int offset, int size);

		int epgok(System.ArraySegment<byte> p0);

		void bhxnr();

		void xqyxi();

		void fszuu();

		void Connect(System.Net.EndPoint remoteEP);

		void Connect(string serverName, int serverPort);

		/// <summary>
		/// Either BeginConnect overload returns an IAsyncResult that is handed to EndConnect to
		/// finish the connect; BeginSend with EndSend and BeginReceive with EndReceive pair up the
		/// same way, each End call returning an int.
		/// </summary>
		System.IAsyncResult BeginConnect(System.Net.EndPoint remoteEP, System.AsyncCallback callback, object state);

		System.IAsyncResult BeginConnect(string serverName, int serverPort, System.AsyncCallback callback, object state);

		void EndConnect(System.IAsyncResult asyncResult);

		int Send(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags);

		System.IAsyncResult BeginSend(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags, System.AsyncCallback callback, object state);

		int EndSend(System.IAsyncResult asyncResult);

		int Receive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags);

		System.IAsyncResult BeginReceive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags, System.AsyncCallback callback, object state);

		int EndReceive(System.IAsyncResult asyncResult);

		/// <summary>
		/// bzgpb and lpbsk have the same shape: bzgpb returns an IAsyncResult and lpbsk takes one.
		/// </summary>
		System.IAsyncResult bzgpb(System.AsyncCallback p0, object p1);

		void lpbsk(System.IAsyncResult p0);

		/// <summary>
		/// how selects which direction is shut down: Receive, Send or Both.
		/// </summary>
		void Shutdown(System.Net.Sockets.SocketShutdown how);

		void Close();

		string ajmwa {get; set;}
	}
}
