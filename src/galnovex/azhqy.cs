/*
 * Holds the fixed values of a TLS 1.3 handshake: field lengths, the compression and key-update
 * bytes, the HelloRetryRequest marker and the HKDF labels for key derivation. Each label is built
 * once when the type initializes and is returned through a read-only property. Because nothing
 * here reassigns the labels, every caller gets the same instance.
 */
namespace galnovex
{
	using System.Text;
	using Rebex.Security.Cryptography;

	internal static class azhqy
	{
		public const string InvalidExtensionMessage = "Invalid (uninitialized) extension.";

		public const string HandshakeSpansKeyChangeMessage = "Handshake messages MUST NOT span key changes.";

		/// <summary>
		/// Matches HrrRandom, a 32-byte SHA-256 digest, and the 32 random bytes that ghait reads.
		/// </summary>
		public const int RandomLength = 32;

		public const int LegacySessionIdMaxLength = 32;

		public const byte NullCompressionMethod = 0;

		/// <summary>
		/// These are the two values of the key-update request byte that are named here.
		/// </summary>
		public const byte KeyUpdateNotRequested = 0;

		public const byte KeyUpdateRequested = 1;

		public const string HelloRetryRequestText = "HelloRetryRequest";

		/// <summary>
		/// Prefix that goes before each label text below. The HkdfLabel fields spell out the joined
		/// strings in full, so editing a text constant alone does not change the derived label.
		/// </summary>
		public const string LabelPrefix = "tls13 ";

		public const string ClientEarlyTrafficLabelText = "c e traffic";

		public const string ClientHandshakeTrafficLabelText = "c hs traffic";

		public const string ServerHandshakeTrafficLabelText = "s hs traffic";

		public const string ClientApplicationTrafficLabelText = "c ap traffic";

		public const string ServerApplicationTrafficLabelText = "s ap traffic";

		public const string TrafficUpdateLabelText = "traffic upd";

		public const string DerivedLabelText = "derived";

		public const string KeyLabelText = "key";

		public const string IvLabelText = "iv";

		public const string FinishedLabelText = "finished";

		public const string ResumptionBinderLabelText = "res binder";

		public const string ResumptionMasterLabelText = "res master";

		public const string ResumptionLabelText = "resumption";

		public static readonly byte[] vsqah = new byte[] { 68, 79, 87, 78, 71, 82, 68, 1 };

		public static readonly byte[] kktai = new byte[] { 68, 79, 87, 78, 71, 82, 68, 0 };

		/// <summary>
		/// SHA-256 over the ASCII bytes of "HelloRetryRequest", which gives 32 bytes, the same as
		/// RandomLength. It is computed once when the class initializes.
		/// </summary>
		public static readonly byte[] HrrRandom = HashingAlgorithm.ComputeHash(HashingAlgorithmId.SHA256, Encoding.ASCII.GetBytes("HelloRetryRequest"));

		/// <summary>
		/// Each label is the prefix plus the text constant of the same name. For example, "tls13 "
		/// plus "c e traffic" gives "tls13 c e traffic".
		/// </summary>
		[twiit]
		private static HkdfLabel clientEarlyTrafficLabel = new HkdfLabel("tls13 c e traffic");

		[twiit]
		private static HkdfLabel clientHandshakeTrafficLabel = new HkdfLabel("tls13 c hs traffic");

		[twiit]
		private static HkdfLabel serverHandshakeTrafficLabel = new HkdfLabel("tls13 s hs traffic");

		[twiit]
		private static HkdfLabel clientApplicationTrafficLabel = new HkdfLabel("tls13 c ap traffic");

		[twiit]
		private static HkdfLabel serverApplicationTrafficLabel = new HkdfLabel("tls13 s ap traffic");

		[twiit]
		private static HkdfLabel trafficUpdateLabel = new HkdfLabel("tls13 traffic upd");

		[twiit]
		private static HkdfLabel derivedLabel = new HkdfLabel("tls13 derived");

		[twiit]
		private static HkdfLabel keyLabel = new HkdfLabel("tls13 key");

		[twiit]
		private static HkdfLabel ivLabel = new HkdfLabel("tls13 iv");

		[twiit]
		private static HkdfLabel finishedLabel = new HkdfLabel("tls13 finished");

		[twiit]
		private static HkdfLabel resumptionBinderLabel = new HkdfLabel("tls13 res binder");

		[twiit]
		private static HkdfLabel resumptionMasterLabel = new HkdfLabel("tls13 res master");

		[twiit]
		private static HkdfLabel resumptionLabel = new HkdfLabel("tls13 resumption");

		public static HkdfLabel ClientEarlyTrafficLabel
		{
			get
			{
				return clientEarlyTrafficLabel;
			}
		}

		public static HkdfLabel ClientHandshakeTrafficLabel
		{
			get
			{
				return clientHandshakeTrafficLabel;
			}
		}

		public static HkdfLabel ServerHandshakeTrafficLabel
		{
			get
			{
				return serverHandshakeTrafficLabel;
			}
		}

		public static HkdfLabel ClientApplicationTrafficLabel
		{
			get
			{
				return clientApplicationTrafficLabel;
			}
		}

		public static HkdfLabel ServerApplicationTrafficLabel
		{
			get
			{
				return serverApplicationTrafficLabel;
			}
		}

		public static HkdfLabel TrafficUpdateLabel
		{
			get
			{
				return trafficUpdateLabel;
			}
		}

		public static HkdfLabel DerivedLabel
		{
			get
			{
				return derivedLabel;
			}
		}

		public static HkdfLabel KeyLabel
		{
			get
			{
				return keyLabel;
			}
		}

		public static HkdfLabel IvLabel
		{
			get
			{
				return ivLabel;
			}
		}

		/// <summary>
		/// Returns finishedLabel, which is built from "tls13 finished".
		/// </summary>
		public static HkdfLabel vvotb
		{
			get
			{
				return finishedLabel;
			}
		}

		public static HkdfLabel ResumptionBinderLabel
		{
			get
			{
				return resumptionBinderLabel;
			}
		}

		public static HkdfLabel ResumptionMasterLabel
		{
			get
			{
				return resumptionMasterLabel;
			}
		}

		/// <summary>
		/// Returns resumptionLabel, which is built from "tls13 resumption".
		/// </summary>
		public static HkdfLabel uxrgs
		{
			get
			{
				return resumptionLabel;
			}
		}
	}
}
