/*
 * The extensions of a handshake message: zuafg lists them, lhdue and abebo look one up by type,
 * ncjhb adds one, guakl and dlpze report their encoded length, dtdvq gives the last one and ResetExtensionsAndRecreate
 * drops them all.
 */
namespace galnovex
{
	internal interface vtijz : System.IDisposable
	{
		System.Collections.Generic.IEnumerable<qiird> zuafg { get; }

		rhmoy<qiird> dtdvq { get; }

		int guakl { get; }

		rhmoy<qiird> lhdue(gnrok p0);

		int dlpze();

		bool abebo(gnrok p0);

		void ncjhb(qiird p0);

		void ResetExtensionsAndRecreate();
	}
}
