/*
 * Holds the algorithm name lists an SSH server advertised, split by category and, where it
 * applies, by direction, and converts them to and from bytes. An instance is built from eight
 * given arrays, from copies of a transport's server algorithm record, or from bytes passed to
 * DeserializeFromValue. GetValue writes the eight lists in the same fixed order that the byte
 * constructor reads them back, so each undoes the other only while both orders match. Two
 * properties search the key exchange list for marker names that signal extension negotiation and
 * strict key exchange.
 */
using System;

namespace Rebex.Net {
	[Serializable]
	internal class SshServerInfo {
		#region fields

		private string[] compressionAlgorithmsClientToServer;
		private string[] compressionAlgorithmsServerToClient;
		private string[] encryptionAlgorithmsClientToServer;
		private string[] encryptionAlgorithmsServerToClient;
		private string[] keyExchangeAlgorithms;
		private string[] macAlgorithmsClientToServer;
		private string[] macAlgorithmsServerToClient;
		private string[] serverHostKeyAlgorithms;

		#endregion

		#region properties

		public string[] CompressionAlgorithmsClientToServer {
			get { return compressionAlgorithmsClientToServer; }
			private set { compressionAlgorithmsClientToServer = value; }
		}

		public string[] CompressionAlgorithmsServerToClient {
			get { return compressionAlgorithmsServerToClient; }
			private set { compressionAlgorithmsServerToClient = value; }
		}

		public string[] EncryptionAlgorithmsClientToServer {
			get { return encryptionAlgorithmsClientToServer; }
			private set { encryptionAlgorithmsClientToServer = value; }
		}

		public string[] EncryptionAlgorithmsServerToClient {
			get { return encryptionAlgorithmsServerToClient; }
			private set { encryptionAlgorithmsServerToClient = value; }
		}

		public string[] KeyExchangeAlgorithms {
			get { return keyExchangeAlgorithms; }
			private set { keyExchangeAlgorithms = value; }
		}

		public string[] MacAlgorithmsClientToServer {
			get { return macAlgorithmsClientToServer; }
			private set { macAlgorithmsClientToServer = value; }
		}

		public string[] MacAlgorithmsServerToClient {
			get { return macAlgorithmsServerToClient; }
			private set { macAlgorithmsServerToClient = value; }
		}

		public string[] ServerHostKeyAlgorithms {
			get { return serverHostKeyAlgorithms; }
			private set { serverHostKeyAlgorithms = value; }
		}

		/// <summary>
		/// Gets a value indicating whether server supports negotiation of ssh extensions
		/// </summary>
		public bool SupportsExtensionNegotiation {
			// The server lists this marker among its key exchange names rather than as a real
			// method. Array.IndexOf compares strings exactly and with case, and throws
			// ArgumentNullException if the list is null, which the array constructor allows.
			get { return Array.IndexOf(this.KeyExchangeAlgorithms, "ext-info-s") >= 0; }
		}

		/// <summary>
		/// Gets a value indicating whether server supports strict key exchange
		/// </summary>
		public bool SupportsStrictKeyExchange {
			// Same lookup as above against a different marker, so a server that lists both markers
			// reports true for both properties.
			get { return Array.IndexOf(this.KeyExchangeAlgorithms, "kex-strict-s-v00@openssh.com") >= 0; }
		}

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of <see cref="SshServerInfo"/> to the specified values.
		/// </summary>
		internal SshServerInfo(string[] keyExchangeAlgorithms,
			string[] serverHostKeyAlgorithms, string[] encryptionAlgorithmsClientToServer,
			string[] encryptionAlgorithmsServerToClient, string[] macAlgorithmsClientToServer,
			string[] macAlgorithmsServerToClient, string[] compressionAlgorithmsClientToServer,
			string[] compressionAlgorithmsServerToClient) {

			// Stores the caller's array references without copying, so later changes the caller
			// makes to those arrays show through the properties.
			this.KeyExchangeAlgorithms = keyExchangeAlgorithms;
			this.ServerHostKeyAlgorithms = serverHostKeyAlgorithms;
			this.EncryptionAlgorithmsClientToServer = encryptionAlgorithmsClientToServer;
			this.EncryptionAlgorithmsServerToClient = encryptionAlgorithmsServerToClient;
			this.MacAlgorithmsClientToServer = macAlgorithmsClientToServer;
			this.MacAlgorithmsServerToClient = macAlgorithmsServerToClient;
			this.CompressionAlgorithmsClientToServer = compressionAlgorithmsClientToServer;
			this.CompressionAlgorithmsServerToClient = compressionAlgorithmsServerToClient;
		}

		internal SshServerInfo(SSHTransport.SshServerAlgorithms serverInfo) {

			// Clone makes a shallow copy of each array, and strings are immutable, so later
			// changes to the transport's arrays leave this instance unchanged. The assignment
			// order differs from the other constructors, which is harmless because each assignment
			// is independent.
			this.CompressionAlgorithmsClientToServer = (string[]) serverInfo.CompressionAlgorithmsClientToServer.Clone();
			this.CompressionAlgorithmsServerToClient = (string[]) serverInfo.CompressionAlgorithmsServerToClient.Clone();
			this.EncryptionAlgorithmsClientToServer = (string[]) serverInfo.EncryptionAlgorithmsClientToServer.Clone();
			this.EncryptionAlgorithmsServerToClient = (string[]) serverInfo.EncryptionAlgorithmsServerToClient.Clone();
			this.KeyExchangeAlgorithms = (string[]) serverInfo.KeyExchangeAlgorithms.Clone();
			this.MacAlgorithmsClientToServer = (string[]) serverInfo.MacAlgorithmsClientToServer.Clone();
			this.MacAlgorithmsServerToClient = (string[]) serverInfo.MacAlgorithmsServerToClient.Clone();
			this.ServerHostKeyAlgorithms = (string[]) serverInfo.ServerHostKeyAlgorithms.Clone();

		}

		/// <summary>
		/// Reachable only through DeserializeFromValue. The eight reads must follow GetValue's
		/// write order exactly, or lists land in the wrong properties; for example, swapping the
		/// two encryption reads would silently exchange the directions.
		/// </summary>
		private SshServerInfo(byte[] data) {
			SSHTransport.SshBuffer buffer = new SSHTransport.SshBuffer(data);

			this.KeyExchangeAlgorithms = buffer.ReadStringArray();
			this.ServerHostKeyAlgorithms = buffer.ReadStringArray();
			this.EncryptionAlgorithmsClientToServer = buffer.ReadStringArray();
			this.EncryptionAlgorithmsServerToClient = buffer.ReadStringArray();
			this.MacAlgorithmsClientToServer = buffer.ReadStringArray();
			this.MacAlgorithmsServerToClient = buffer.ReadStringArray();
			this.CompressionAlgorithmsClientToServer = buffer.ReadStringArray();
			this.CompressionAlgorithmsServerToClient = buffer.ReadStringArray();
		}

		/// <summary>
		/// Static entry point for rebuilding an instance from the bytes that GetValue produced.
		/// </summary>
		internal static SshServerInfo DeserializeFromValue(byte[] data) {
			return new SshServerInfo(data);
		}

		/// <summary>
		/// Writes key exchange, host key, encryption, MAC and compression lists, with each
		/// client-to-server list before its server-to-client list, which is the order the byte
		/// constructor expects.
		/// </summary>
		internal byte[] GetValue() {
			SSHTransport.SshBuffer buffer = new SSHTransport.SshBuffer();

			buffer.Write(this.KeyExchangeAlgorithms);
			buffer.Write(this.ServerHostKeyAlgorithms);
			buffer.Write(this.EncryptionAlgorithmsClientToServer);
			buffer.Write(this.EncryptionAlgorithmsServerToClient);
			buffer.Write(this.MacAlgorithmsClientToServer);
			buffer.Write(this.MacAlgorithmsServerToClient);
			buffer.Write(this.CompressionAlgorithmsClientToServer);
			buffer.Write(this.CompressionAlgorithmsServerToClient);

			return buffer.ToByteArray();
		}
		#endregion
	}
}
