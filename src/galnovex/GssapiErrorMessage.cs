/*
 * Carries a login error report in both directions: it is either built locally from two status
 * codes and a text or parsed from a buffer. dexln writes it as number 64, both codes, the text and
 * a language tag.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class GssapiErrorMessage : hcwdz
    {
        private int majorStatus;

        private int minorStatus;

        private string message;

        private string languageTag;

        public override void dexln(xizjd data)
        {
            mkujh(data, 64);
            // The int statuses are cast to uint, so a negative code keeps its bits; -1, for
            // example, is written as 4294967295.
            qfctk(data, ((uint)(majorStatus)));
            qfctk(data, ((uint)(minorStatus)));
            xcqch(data, message);
            xcqch(data, languageTag);
        }
        
        public string Message
        {
            get
            {
                return message;
            }
        }
        
        public GssapiErrorMessage(int majorStatus, int minorStatus, string message) : 
                base()
        {
            this.majorStatus = majorStatus;
            this.minorStatus = minorStatus;
            this.message = message;
            // The local constructor sets an empty language tag so that dexln always has a string
            // to write.
            languageTag = "";
        }
        
        public GssapiErrorMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 64))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            majorStatus = data.pasxc();
            minorStatus = data.pasxc();
            message = data.qhqri();
            languageTag = data.qhqri();
        }
    }
}
