/*
 * Carries a failure reply to a request, which has no content beyond its message number 82; the
 * parsing constructor only checks that number.
 */
namespace galnovex
{
    using Rebex.Net;
    using System.Runtime.InteropServices;
    using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class RequestFailureMessage : hcwdz
    {
        public override void dexln(xizjd data)
        {
            // Only the number is written, which matches the parser, since it reads nothing after
            // the number.
            mkujh(data, 82);
        }
        
        public RequestFailureMessage() : 
                base()
        {
        }
        
        public RequestFailureMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 82))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
        }
    }
}
