/*
 * Parses an incoming login failure message: it checks that the number is 51, then exposes the
 * method names and the partial-success flag the message carries.
 */
namespace galnovex
{
    using Rebex.Net;
    using System.Text;
    
    internal class UserAuthFailureMessage : hcwdz
    {
        private string[] methods;

        private bool partialSuccess;

        public string[] Methods
        {
            get
            {
                return methods;
            }
        }

        public bool PartialSuccess
        {
            get
            {
                return partialSuccess;
            }
        }

        public UserAuthFailureMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 51))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            // The method list is read before the flag because that is their order in the buffer;
            // swapping the two reads would misparse every message.
            methods = data.auahf();
            partialSuccess = data.alrgn();
        }
    }
}
