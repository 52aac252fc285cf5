/*
 * The extensions of a handshake message: zuafg lists them, FirstOccurrence and ValidOccurrence look one up by type,
 * ncjhb adds one, guakl and dlpze report their encoded length, LastExtension gives the last one and ResetExtensionsAndRecreate
 * drops them all.
 */
namespace galnovex
{
	internal interface vtijz : System.IDisposable
	{
		System.Collections.Generic.IEnumerable<qiird> zuafg { get; }

		rhmoy<qiird> LastExtension { get; }

		int guakl { get; }

		rhmoy<qiird> FirstOccurrence(gnrok p0);

		int dlpze();

		bool ValidOccurrence(gnrok p0);

		void ncjhb(qiird p0);

		void ResetExtensionsAndRecreate();
	}
}
