namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Direction of record traffic.
	/// </summary>
	public enum TrafficDirection
	{
		/// <summary>Not set.</summary>
		Invalid = 0,

		/// <summary>Incoming.</summary>
		Receive = 1,

		/// <summary>Outgoing.</summary>
		Send = 2,

		/// <summary>Neither direction.</summary>
		Other = 3,
	}
}
