/*
 * Raised when TLS 1.3 cannot be used on a connection and the older protocol must take over. It
 * carries the side, the version the peer asked for, the raw ClientHello and the data already read
 * from the peer, so that the older protocol handler can replay them; gsiov lets that handler await
 * any close that was started before the fallback.
 */
using System;
using System.Threading.Tasks;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal class vatat : Tls13Exception
	{
		public const string TlsDowngradeRequiredMessage = "TLS 1.3 - downgrade required.";

		public vatat(ectur role, wiwjy version, twqcv<byte> clientHelloRawData, byte[] replayReceivedData)
			: base(TlsDowngradeRequiredMessage)
		{
			if (role == default(ectur))
			{
				throw new ArgumentException("endPointRole");
			}
			if (clientHelloRawData.uvgli)
			{
				throw new ArgumentException("clientHelloRawData");
			}
			if (replayReceivedData == null || replayReceivedData.Length == 0)
			{
				throw new ArgumentException("replayReceivedData");
			}
			EndPointRole = role;
			Version = version;
			ClientHelloRawData = clientHelloRawData;
			ReplayReceivedData = replayReceivedData;
		}

		/// <summary>
		/// Lets the handler await any close that was started before the fallback.
		/// </summary>
		public vgffe<Task> gsiov { get; internal set; }

		public ectur EndPointRole { get; private set; }

		/// <summary>
		/// The protocol version the connection is to fall back to.
		/// </summary>
		public wiwjy Version { get; private set; }

		/// <summary>
		/// The raw ClientHello, kept so the fallback can reprocess it; never empty.
		/// </summary>
		public twqcv<byte> ClientHelloRawData { get; private set; }

		/// <summary>
		/// Data already read from the peer, to be replayed into the older protocol handler; never
		/// empty.
		/// </summary>
		public byte[] ReplayReceivedData { get; private set; }
	}
}
