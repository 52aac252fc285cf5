/*
 * State of a control work item (uctsf.upbyz), values 0 to 2.
 */
namespace galnovex
{
    enum vmwjr : int
    {
        grdvq = 0,
        dlbpg = 1,
        ixvrb = 2,
    }
}
