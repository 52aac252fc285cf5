/*
 * Handshake side of a TLS connection: its completion task, starting the handshake and closing it.
 */
namespace galnovex
{
    interface oinur : kxhcr, System.IDisposable
    {
        System.Threading.Tasks.Task gzghf {get;}

        System.Threading.Tasks.Task<zfcqq> tgnbj();

        System.Threading.Tasks.Task<enxxq<Rebex.Net.TlsVersion>> qkcio(efvwe p0);

        System.Threading.Tasks.Task fqwiz(enxxq<fvbxk> p0, evwxl p1);

        System.Threading.Tasks.Task dgctw();
    }
}
