/*
 * Carries the acceptance of a channel open request, holding both sides' channel numbers, the
 * starting window size and the largest packet size. It is either parsed from a buffer or built
 * locally, and dexln writes it as number 91 followed by four uints.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
	using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class ChannelOpenConfirmationMessage : hcwdz
    {
        private uint recipientChannel;

        private uint senderChannel;

        private uint initialWindowSize;

        private uint maximumPacketSize;

        public uint RecipientChannel
        {
            get
            {
                return recipientChannel;
            }
        }
        
        public uint SenderChannel
        {
            get
            {
                return senderChannel;
            }
        }
        
        public uint InitialWindowSize
        {
            get
            {
                return initialWindowSize;
            }
        }
        
        public int MaximumPacketSize
        {
            get
            {
                // The raw value is a uint but the property is an int, so values up to 2147483647
                // pass through unchanged and larger ones are clamped; 32768 stays 32768, while
                // 4294967295 becomes int.MaxValue.
                if ((maximumPacketSize <= 2147483647))
                {
                    return ((int)(maximumPacketSize));
                }
                return int.MaxValue;
            }
        }
        
        public override void dexln(xizjd data)
        {
            mkujh(data, 91);
            qfctk(data, this.recipientChannel);
            qfctk(data, this.senderChannel);
            qfctk(data, this.initialWindowSize);
            // dexln writes the unclamped field, so a locally built message keeps its full uint
            // value on the wire even when MaximumPacketSize reports less.
            qfctk(data, this.maximumPacketSize);
        }
        
        public ChannelOpenConfirmationMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 91))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            // Reads follow the write order of dexln: recipient, sender, window, packet size.
            recipientChannel = data.ppyyy();
            senderChannel = data.ppyyy();
            initialWindowSize = data.ppyyy();
            maximumPacketSize = data.ppyyy();
        }
        
        public ChannelOpenConfirmationMessage(uint recipientChannel, uint senderChannel, uint initialWindowSize, uint maximumPacketSize)            
        {
            // No value is checked here; zero or any other uint is accepted as given.
            this.recipientChannel = recipientChannel;
            this.senderChannel = senderChannel;
            this.initialWindowSize = initialWindowSize;
            this.maximumPacketSize = maximumPacketSize;
        }
    }
}
