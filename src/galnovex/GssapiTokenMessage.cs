/*
 * Carries a login token in both directions: one constructor wraps a token to send, the other
 * parses a received one. dexln writes number 61 followed by the token bytes.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class GssapiTokenMessage : xszdm
    {
        private byte[] token;
        
        public byte[] Token
        {
            get
            {
                return this.token;
            }
        }
        
        public GssapiTokenMessage(byte[] token)
        {
            // The array is kept as given, not copied, so later changes to it show up both in Token
            // and in what dexln writes.
            this.token = token;
        }
        
        public GssapiTokenMessage(byte[] buffer, int index, int count, Encoding encoding) : 
                base()
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 61))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            this.token = data.cmwcw();
        }
        
        public override void dexln(xizjd data)
        {
            hcwdz.mkujh(data, 61);
            hcwdz.bkawx(data, this.token, false);
        }
    }
}
