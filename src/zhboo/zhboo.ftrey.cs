/*
 * Handshake phases with gaps in the numbering: no members for 2 or for 7 through 14.
 */
namespace zhboo
{
    internal enum HandshakePhase
    {
        None = 0,
        Phase1 = 1,
        Phase3 = 3,
        Phase4 = 4,
        Phase5 = 5,
        Phase6 = 6,
        Phase15 = 15
    }
}
