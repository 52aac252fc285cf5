/*
 * Models the Finished handshake message, which carries only its verify data. The constructors
 * reject a header of another message type and invalid verify data. The content length is the
 * verify data length, and that length feeds the lazily built header in ekxze. When the message is
 * processed through ekxze.kaonc, it is handed to the connection state's Finished handler.
 */
using System;

namespace galnovex
{
    /// <summary> Represents the SSL/TLS Finished message. </summary>
    internal class abpwo :
        ekxze
    {
		public const string hdpqk =   // == MsgTypeToString(Finished)
			"Finished";

        [twiit]private twqcv<byte> verifyData;

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public abpwo(dqgwr header, twqcv<byte> verifyData)
            : base(header)
        {
            // A null header is allowed; ekxze then builds one on first access from GetMessageType
            // and adymo.
            if (header != null && header.zatrk/*msgType*/ != zutnx.avyph/*Finished*/) { throw new ArgumentException("header"); }
            if (verifyData.uvgli/*IsInvalid*/) { throw new ArgumentException("verifyData"); }

            this.verifyData = verifyData;

        }

        /// <summary> Constructor. </summary>
        public abpwo(twqcv<byte> verifyData)
            : this((dqgwr)null, verifyData)
        {}

        // PROPERTIES /////////////////////////////////

        public twqcv<byte> uwlxq/*VerifyData*/ { get { oioqv(); return verifyData; } }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return hdpqk;
		}

        public override string ToString()
        {
			oioqv();
			return cwzrh/*Builder*/.vhjln(this, new uphue()).ToString();
		}

        // INTERNAL METHODS ///////////////////////////
        protected override int adymo/*GetContentLength*/()
        {
            // For 12 bytes of verify data this returns 12, which becomes the length in the created
            // header.
            return this.uwlxq/*VerifyData*/.Length;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.avyph/*Finished*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            // Reached only through ekxze.kaonc, which has already rejected a null connection
            // state.
            return connectionState.HandleFinished(this);
        }
    }
}
