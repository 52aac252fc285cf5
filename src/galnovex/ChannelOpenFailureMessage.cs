/*
 * Carries a refusal to open a channel, either built locally from a channel number, a reason code
 * and a description, or parsed from a buffer. dexln writes it as number 92 followed by those
 * fields and a language tag.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    using System.Text;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class ChannelOpenFailureMessage : hcwdz
    {
        private uint recipientChannel;

        private uint reasonCode;

        private string description;

        private string languageTag;

        /// <summary>
        /// Fields are written in the same order the parsing constructor reads them: channel,
        /// reason, description, language tag. Changing either order breaks the other.
        /// </summary>
        public override void dexln(xizjd data)
        {
            mkujh(data, 92);
            qfctk(data, this.recipientChannel);
            qfctk(data, this.reasonCode);
            xcqch(data, this.description);
            xcqch(data, this.languageTag);
        }
        
        public uint RecipientChannel
        {
            get
            {
                return recipientChannel;
            }
        }
        
        public uint ReasonCode
        {
            get
            {
                return reasonCode;
            }
        }
        
        public string Description
        {
            get
            {
                return description;
            }
        }
        
        public ChannelOpenFailureMessage(uint recipientChannel, uint reasonCode, string description) : 
                base()
        {
            this.recipientChannel = recipientChannel;
            this.reasonCode = reasonCode;
            this.description = description;
            // A locally built refusal always has an empty language tag; a non-empty one can only
            // come from parsing.
            languageTag = "";
        }
        
        public ChannelOpenFailureMessage(byte[] buffer, int index, int count, Encoding encoding)
        {
            ccpdi data = new ccpdi(buffer, index, count, encoding);
            byte msgNumber = data.iqfec();
            if ((msgNumber != 92))
            {
                throw new SshException(msxzs.fovdc, vsbil.yaxws("Unexpected packet {0}.", msgNumber));
            }
            // The reason code is stored as read with no range check, so any uint value reaches
            // ReasonCode.
            recipientChannel = data.ppyyy();
            reasonCode = data.ppyyy();
            description = data.qhqri();
            languageTag = data.qhqri();
        }
    }
}
