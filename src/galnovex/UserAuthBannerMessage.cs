/*
 * Parses an incoming banner message from a raw buffer and keeps only a printable copy of its text,
 * which callers read through Message.
 */
namespace galnovex
{
    using System.Text;
    using Rebex.Net;
    
    internal class UserAuthBannerMessage : hcwdz
    {
        private string message;
        
        public string Message
        {
            get
            {
                return this.message;
            }
        }
        
        public UserAuthBannerMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            // Any leading number other than 53 stops parsing with an SshException whose text
            // includes the number received.
            if ((msgNumber != 53))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            string asciiMessage = data.qhqri();
            StringBuilder b = new StringBuilder();
            for (int i = 0; (i < asciiMessage.Length); i++)
            {
                char c = asciiMessage[i];
                // Characters below space and character 127 become spaces, while newlines and every
                // character above 127 pass through unchanged; for example "a\tb\r\n" becomes "a b
                // \n".
                if ((((c >= ' ') && (c != 127)) 
                            || (c == '\n')))
                {
                    b.Append(c);
                    continue;
                }
                b.Append(' ');
            }
            this.message = b.ToString();
            string languageTag = data.qhqri();
        }
    }
}
