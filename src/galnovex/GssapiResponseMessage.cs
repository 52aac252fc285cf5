/*
 * Parses an incoming message that names a security mechanism, turning the mechanism's raw
 * identifier bytes into an ObjectIdentifier.
 */
namespace galnovex
{
    using Rebex.Net;
    using Rebex.Security.Cryptography;
    using System.Text;
    
    internal class GssapiResponseMessage : hcwdz
    {
        private ObjectIdentifier mechanism;
        
        public ObjectIdentifier Mechanism
        {
            get
            {
                return this.mechanism;
            }
        }
        
        public GssapiResponseMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            // UserAuthInfoRequestMessage also accepts number 60, so the number alone cannot tell
            // the two messages apart; the caller has to pick the right parser.
            if ((msgNumber != 60))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            byte[] id = data.cmwcw();
            this.mechanism = ObjectIdentifier.Parse(id);
        }
    }
}
