/*
 * Carries a grant of more window space to a channel, either built locally or parsed from a buffer.
 * dexln writes it as number 93, the channel number and the byte count.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class ChannelWindowAdjustMessage : hcwdz
    {
        private uint recipientChannel;

        /// <summary>
        /// Held as a uint, so a single message can add at most 4294967295 bytes; this class only
        /// carries the value and adds it to no running total.
        /// </summary>
        private uint bytesToAdd;

        public uint RecipientChannel
        {
            get
            {
                return recipientChannel;
            }
        }
        
        public uint BytesToAdd
        {
            get
            {
                return bytesToAdd;
            }
        }
        
        public override void dexln(xizjd data)
        {
            mkujh(data, 93);
            qfctk(data, this.recipientChannel);
            qfctk(data, this.bytesToAdd);
        }
        
        public ChannelWindowAdjustMessage(uint recipientChannel, uint bytesToAdd) : 
                base()
        {
            this.recipientChannel = recipientChannel;
            this.bytesToAdd = bytesToAdd;
        }
        
        public ChannelWindowAdjustMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 93))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            // The channel number is read before the byte count, matching dexln, and neither value
            // is range checked.
            recipientChannel = data.ppyyy();
            bytesToAdd = data.ppyyy();
        }
    }
}
