/*
 * Base of the SSH messages of the keyboard-interactive and GSSAPI user authentication exchanges.
 */
namespace galnovex
{
    internal class xszdm : hcwdz
    {
        public xszdm()
        {
        }
    }
}
