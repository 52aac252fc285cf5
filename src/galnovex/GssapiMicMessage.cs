/*
 * Wraps a byte array for sending, and dexln writes message number 66 followed by those bytes; the
 * array is held by reference rather than copied, so it must stay unchanged until it is written.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class GssapiMicMessage : xszdm
    {
        private byte[] mic;
        
        public byte[] Mic
        {
            get
            {
                return this.mic;
            }
        }
        
        public GssapiMicMessage(byte[] data)
        {
            this.mic = data;
        }
        
        public override void dexln(xizjd data)
        {
            hcwdz.mkujh(data, 66);
            hcwdz.bkawx(data, this.mic, false);
        }
    }
}
