/*
 * Rules for which handshake message may come next: checks on a pair of states and a message type
 * or message.
 */
namespace galnovex
{
    interface nlhgh
    {
        bool ckdsg(zfcqq p0, zfcqq p1, zutnx p2);

        bool legny(jsmof p0, jsmof p1, zutnx p2);

        bool xlpug(jsmof p0, jsmof p1, ekxze p2);
    }
}
