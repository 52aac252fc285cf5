namespace galnovex
{
	/// <summary>
	/// Server side of the ticket service: issues resumption tickets for a finished handshake,
	/// stores them unless the hxnvj mode says not to, and finds them again by ticket id (cxzhv
	/// takes the ticket out, hoyuk only reads it).
	/// </summary>
	internal interface pmtqv : cdokd, System.IDisposable
	{
		zqoqt bjlps(onnoh p0, vnjnr p1);

		zqoqt trsdo(onnoh p0, vnjnr p1, hxnvj p2);

		rhmoy<zqoqt> cxzhv(twqcv<byte> p0);

		rhmoy<zqoqt> hoyuk(twqcv<byte> p0);
	}
}
