/*
 * Carries an error token in both directions, either wrapped from bytes to send or parsed from a
 * buffer, and dexln writes number 65 followed by the token.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class GssapiErrorTokenMessage : hcwdz
    {
        private byte[] token;
        
        public override void dexln(xizjd data)
        {
            mkujh(data, 65);
            bkawx(data, this.token, false);
        }
        
        public byte[] Token
        {
            get
            {
                return this.token;
            }
        }
        
        public GssapiErrorTokenMessage(byte[] token) : 
                base()
        {
            this.token = token;
        }
        
        public GssapiErrorTokenMessage(byte[] buffer, int index, int count)
        {
            // Unlike the other parsers, this constructor takes no encoding and always uses ASCII,
            // since the message holds only a byte array and no text.
            ccpdi data = new ccpdi(buffer, index, count, Rebex.EncodingTools.ASCII);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 65))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            this.token = data.cmwcw();
        }
    }
}
