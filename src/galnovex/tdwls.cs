/*
 * A record encryptor whose IV is set from an ssftc value (zgore).
 */
namespace galnovex
{
	internal interface tdwls : vyven, qjoce, System.IDisposable
	{
		void zgore(ssftc p0);
	}
}
