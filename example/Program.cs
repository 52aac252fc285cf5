// The README's example: a TLS echo server on 127.0.0.1.
// Usage: dotnet run --project example -- PORT server.pfx PASSWORD
using System;
using System.Net;
using System.Net.Sockets;
using Rebex;
using Rebex.Net;
using Rebex.Security.Certificates;

class Program
{
	/// <summary>
	/// Returns 1 when fewer than three arguments are given; otherwise the accept loop below never
	/// exits, and connections are served one at a time.
	/// </summary>
	static int Main(string[] args)
	{
		if (args.Length < 3)
		{
			Console.Error.WriteLine("usage: Example PORT PFX-FILE PASSWORD");
			return 1;
		}

		int port = int.Parse(args[0]);
		CertificateChain chain = new CertificateChain(Certificate.LoadPfx(args[1], args[2]));
		ConsoleLogWriter log = new ConsoleLogWriter(LogLevel.Info);

		Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		listener.Bind(new IPEndPoint(IPAddress.Loopback, port));
		listener.Listen(10);
		Console.WriteLine("Listening on 127.0.0.1:{0}", port);

		while (true)
		{
			Socket accepted = listener.Accept();
			TlsServerSocket tls = new TlsServerSocket(accepted);
			tls.LogWriter = log;
			tls.Parameters.Certificate = chain;
			try
			{
				// The handshake must finish before any Receive; a failure here falls into the
				// catch, which reports it and moves on to the next connection.
				tls.Negotiate();
				byte[] buffer = new byte[4096];
				int n;
				// Echoes each received chunk of up to 4096 bytes back unchanged, stopping once
				// Receive returns zero.
				while ((n = tls.Receive(buffer, 0, buffer.Length)) > 0)
					tls.Send(buffer, 0, n);
				tls.Shutdown(SocketShutdown.Both);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Connection failed: {0}", ex.Message);
			}
			finally
			{
				tls.Close();
			}
		}
	}
}
