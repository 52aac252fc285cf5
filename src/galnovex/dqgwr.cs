/*
 * Holds a handshake header: the message type, the content length and, optionally, the 4 encoded
 * header bytes. The type is validated when the header is built, and the type and length can only
 * be set through the constructor. The encoded bytes can be replaced later, but only with an
 * invalid value or exactly 4 bytes. oqjdt marks five message types, and ToString renders the type
 * name and length.
 */
using System;

namespace galnovex
{
    /// <summary> Represents the SSL/TLS handshake message header. </summary>
    internal class dqgwr
    {
        // CONSTANTS //////////////////////////////////

        /// <summary> Size of the handshake header. </summary>
        public const int HandshakeHeaderSize = 4;

        // FIELDS /////////////////////////////////////

        private twqcv<byte> prefix;
        private zutnx messageType;
        /// <summary>
        /// Content length excluding the 4 header bytes; ekxze.CreateHeader fills it from the
        /// message's adymo.
        /// </summary>
        private hmjek length;

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public dqgwr(zutnx messageType, hmjek length)
        {
            // Validates the type before anything is stored, so a header never holds a value
            // rejected by this check.
            ryxku.nxfhq(messageType);

            zatrk = messageType;
            rbqmt = length;
        }

        // PROPERTIES /////////////////////////////////

        public zutnx zatrk/*MsgType*/
        {
            get { return messageType; }
            private set { messageType = value; }
        }

        public hmjek rbqmt/*Length*/
        {
            get { return length; }
            private set { length = value; }
        }

        /// <summary> Gets or sets the encoded header bytes. </summary>
        public twqcv<byte> gtwpv
        {
            get { return prefix; }
            set
            {
                // An invalid value passes, which lets ekxze clear the prefix; a valid 3-byte or
                // 5-byte value throws, and only a 4-byte one is accepted.
                if (!value.uvgli && value.Length != HandshakeHeaderSize) { throw new ArgumentException("value"); }
                prefix = value;
            }
        }

        public bool oqjdt
        {
            get
            {
                // True for exactly five types: ClientHello, ServerHello, EndOfEarlyData, Finished
                // and KeyUpdate; every other type, pseudo types included, gives false.
                switch (zatrk)
                {
                    case zutnx.qdqfo/*ClientHello*/:
                    case zutnx.xqjsn/*ServerHello*/:
                    case zutnx.ojphf/*EndOfEarlyData*/:
                    case zutnx.avyph/*Finished*/:
                    case zutnx.eymap/*KeyUpdate*/:
                        return true;
                    default:
                        return false;
                }
            }
        }

        // METHODS ////////////////////////////////////

        public override string ToString()
        {
            uphue builder = new uphue();
            builder.jspzq("Handshake");
            builder.mhdiz("msg_type", ryxku.hsnpp(zatrk));
            builder.mhdiz("length", (object)rbqmt);
            return builder.tkinx().ToString();
        }
    }
}
