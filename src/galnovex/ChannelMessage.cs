/*
 * Builds a short outgoing channel message made of only a type number and a channel number, limited
 * to five allowed types.
 */
namespace galnovex
{
    using System.Runtime.InteropServices;
	using Rebex.Net;
    using System;
    
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Ansi)]
    internal class ChannelMessage : hcwdz
    {
        private mcsuk messageType;

        private uint recipientChannel;

        public override void dexln(xizjd data)
        {
            // The enum value itself is cast to byte and written as the message number, so each
            // allowed mcsuk member's numeric value is what the peer receives.
            mkujh(data, ((byte)(messageType)));
            qfctk(data, recipientChannel);
        }
        
        public ChannelMessage(mcsuk type, uint id) : 
                base()
        {
            // Any type other than the five listed throws NotSupportedException before any field is
            // set.
            switch (type)
            {
                case mcsuk.pakrz:
                case mcsuk.ufklg:
                case mcsuk.lmmug:
                case mcsuk.mxwfa:
                case mcsuk.vkevf:
                    break;

                default:
                    throw new NotSupportedException();
            }
            messageType = type;
            recipientChannel = id;
        }
    }
}
