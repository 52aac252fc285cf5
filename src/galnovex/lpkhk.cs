/*
 * The state uqsxo and kikme report after handing out data: kpfjj when all of it has been
 * handed out.
 */
namespace galnovex
{
    /// <summary>
    /// There is no zero member, so default(lpkhk) is 0, which matches none of the names.
    /// </summary>
    enum lpkhk : int
    {
        kpfjj = 1,
        dqzqj = 2,
        epgfo = 3,
    }
}
