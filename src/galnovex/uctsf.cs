/*
 * Work item of a control operation, awaited through its completion.
 */
namespace galnovex
{
    interface uctsf : yuvyt
    {
        vmwjr upbyz {get;}

        fifjs<int> wcojk {get;}

        System.Threading.Tasks.Task drhnz();

        void cmrqj();

        evwxl spwqo();
    }
}
