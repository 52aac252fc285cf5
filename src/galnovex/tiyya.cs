/*
 * Reads handshake messages from bytes: each call gives the message read (or the header of one
 * still incomplete) and the bytes left over, as a buvtq; cmuwc reads the body of a message whose
 * header is known. pqxus implements it.
 */
namespace galnovex
{
	internal interface tiyya
	{
		buvtq<TMessage> wvjhw<TMessage>(twqcv<byte> p0) where TMessage : ekxze;

		buvtq<ekxze> dymcc(twqcv<byte> p0);

		buvtq<ekxze> wsfmk(twqcv<byte> p0, dqgwr p1);

		buvtq<ekxze> rvpqy(teddo p0, dqgwr p1);

		buvtq<TMessage> qwchi<TMessage>(teddo p0, dqgwr p1) where TMessage : ekxze;

		buvtq<ekxze> qpejf(twqcv<byte> p0);

		buvtq<ekxze> uqhfg(teddo p0);

		ekxze cmuwc(teddo p0, dqgwr p1);
	}
}
