/*
 * Carries a success reply to a request, which is either built empty for sending or parsed from a
 * buffer. The parsing constructor relies on a mode passed in by the caller to decide how much
 * payload follows the number.
 */
namespace galnovex
{
    using Rebex.Net;
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class RequestSuccessMessage : hcwdz
    {
        private object[] responseData;
        
        public object[] ResponseData
        {
            get
            {
                return this.responseData;
            }
        }
        
        public override void dexln(xizjd data)
        {
            mkujh(data, 81);
            hreyp(data, this.responseData);
        }
        
        /// <summary>
        /// Leaves ResponseData null, and dexln then passes that null on to hreyp.
        /// </summary>
        public RequestSuccessMessage()
        {
        }
        
        public RequestSuccessMessage(
                    byte[] buffer, 
                    int index, 
                    int count, 
                    Encoding encoding, 
                    cvpsn confirmationMode)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 81))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            // Modes oslqk and zadse read nothing more and give an empty array. Mode cpcnq reads
            // one uint and stores it boxed, so callers must unbox it as uint, not int, or get
            // InvalidCastException. Any other mode throws NotSupportedException.
            switch (confirmationMode)
            {
                case cvpsn.oslqk:
                case cvpsn.zadse:
                    this.responseData = new object[0];
                    break;

                case cvpsn.cpcnq:
                    this.responseData = new object[1];
                    this.responseData[0] = data.ppyyy();
                    break;

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
