/*
 * The reasons an SSH connection is closed (RFC 4253, 11.1: 1 to 15), with -1 for a code outside
 * them and 0 for none.
 */
namespace galnovex
{
    /// <summary>
    /// Members are not declared in value order. bkhch (-1) and trcrc (0) are followed by 9 to 15
    /// and then 1 to 8. Together they cover -1 through 15 with no gaps. Code relying on declaration
    /// order, such as Enum.GetValues, sees values sorted as unsigned integers, so bkhch comes last.
    /// </summary>
    enum msxzs : int
    {
        bkhch = -1,
        trcrc = 0,
        linda = 9,
        gkrgc = 10,
        bfjnu = 11,
        hduny = 12,
        lxeuw = 13,
        eaqaj = 14,
        bjjid = 15,
        gbvug = 1,
        fovdc = 2,
        zsbcw = 3,
        lwxsd = 4,
        tvzjs = 5,
        dziag = 6,
        panfz = 7,
        ozaaj = 8,
    }
}
