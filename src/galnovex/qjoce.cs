/*
 * Record protection state: the pooled record-header buffer, the IV, the nonce buffer and the
 * size of the authentication tag.
 */
namespace galnovex
{
	internal interface qjoce : System.IDisposable
	{
		hfpud anjrl { get; }

		ddacc azznp();

		twqcv<byte> lyzqb { get; }

		twqcv<byte> guimo { get; }
	}
}
