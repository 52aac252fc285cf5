using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Rebex.Net.Tls13
{
	// TLS 1.3 specific:
	// TlsDowngradeException is raised when TLS 1.3 cannot be used
	// and carries the original Client Hello.
	class TlsDowngradeException : Tls13Exception
	{
		/// <summary>
		/// Lets the handler await any close that was started before the fallback.
		/// </summary>
		public Task JustInCaseClosingTask { get; internal set; }
		public override TlsExceptionType Type => TlsExceptionType.DowngradeRequired;

		public EndPointRole EndPointRole { get; private set; }
		public KeyScheduleSnapshot LastKeyScheduleResult { get; private set; }
		/// <summary>
		/// Data already read from the peer, to be replayed into the older protocol handler; must
		/// not be empty.
		/// </summary>
		public ReadOnlyMemory<byte> ReplayReceivedData { get; private set; }
		/// <summary>
		/// The raw ClientHello is kept so the fallback can reprocess it; must not be empty.
		/// </summary>
		public ReadOnlyMemory<byte> ClientHelloRawData { get; private set; }

		public const string TlsDowngradeRequiredMessage = "TLS 1.3 - downgrade required.";
		public TlsDowngradeException(EndPointRole role, KeyScheduleSnapshot epsScheduleResult, ReadOnlyMemory<byte> clientHelloRawData, ReadOnlyMemory<byte> replayReceivedData) : base(TlsDowngradeRequiredMessage)
		{
			if (role == EndPointRole.Undefined)
			{
				throw new ArgumentException("endPointRole");
			}

			if (clientHelloRawData.IsEmpty)
			{
				throw new ArgumentException(nameof(clientHelloRawData));
			}

			if (replayReceivedData.IsEmpty)
			{
				throw new ArgumentException(nameof(replayReceivedData));
			}

			EndPointRole = role;
			LastKeyScheduleResult = epsScheduleResult;
			ReplayReceivedData = replayReceivedData;
			ClientHelloRawData = clientHelloRawData;
		}

		/// <summary>
		/// Serialization constructor; the properties are not restored and stay default.
		/// </summary>
		protected TlsDowngradeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
