/*
 * Declares one method taking a byte array and a TlsSession, and one returning a TlsSession for a
 * byte array.
 */
namespace galnovex
{
    interface shwau
    {
        void heofh(byte[] p0, Rebex.Net.TlsSession p1);

        Rebex.Net.TlsSession crrgf(byte[] p0);
    }
}
