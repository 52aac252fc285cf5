/*
 * Channel that the pipeline's work items visit (xgjov, zsybx, teefs) to be received or sent, and that
 * sends data with optional record parameters.
 */
namespace galnovex
{
    interface qinkx : kgcaa, aqdlw, pksan, System.IDisposable, kxhcr, dycni, ydjqt
    {
        System.Threading.Tasks.Task xgjov(fvbxk p0);

        System.Threading.Tasks.Task zsybx(xtaeb p0);

        System.Threading.Tasks.Task teefs(uctsf p0);

        System.Threading.Tasks.Task<int> uclmn(ckebz p0, rhmoy<vnjnr> p1, rhmoy<vnjnr> p2);

        System.Threading.Tasks.Task<int> jlniv(ckebz p0, rhmoy<vnjnr> p1, rhmoy<vnjnr> p2, bool p3);

        System.Threading.Tasks.Task<evwxl> gztlf();

        System.Threading.Tasks.Task jhjfy(rhmoy<vnjnr> p0);
    }
}
