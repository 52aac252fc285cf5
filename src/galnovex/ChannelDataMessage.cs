/*
 * Builds an outgoing data message for a channel from a slice of a caller's array; dexln writes it
 * as number 94, the channel number and that slice.
 */
namespace galnovex
{
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
	using Rebex.Net;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class ChannelDataMessage : hcwdz
    {
        private uint recipientChannel;

        private byte[] buffer;

        private int offset;

        private int count;

        public override void dexln(xizjd data)
        {
            mkujh(data, 94);
            qfctk(data, this.recipientChannel);
            tmzdh(data, this.buffer, this.offset, this.count, false);
        }
        
        public ChannelDataMessage(uint recipientChannel, byte[] buffer, int offset, int count)            
        {
            this.recipientChannel = recipientChannel;
            // The array is kept by reference, not copied, and offset and count are not checked
            // here, so the slice must stay valid and unchanged until dexln runs.
            this.buffer = buffer;
            this.offset = offset;
            this.count = count;
        }
    }
}
