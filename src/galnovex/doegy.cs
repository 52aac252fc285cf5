using System;

namespace galnovex
{
    /// <summary> Represents the SSL/TLS EndOfEarlyData handshake message. </summary>
    internal class doegy :
        ekxze
    {
        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public doegy(dqgwr header)
            : base(header)
        {
            // A null header is allowed and is built on demand; a given header must carry the
            // EndOfEarlyData type.
            if (header != null && header.zatrk/*msgType*/ != zutnx.ojphf/*EndOfEarlyData*/) { throw new ArgumentException("header"); }
        }

        /// <summary> Constructor. </summary>
        public doegy()
            : this((dqgwr)null)
        {}

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return "EndOfEarlyData";
		}

        // INTERNAL METHODS ///////////////////////////

        protected override int adymo/*GetContentLength*/()
        {
            // The message has an empty body, so its length is zero.
            return 0;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.ojphf/*EndOfEarlyData*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            // Tells the state machine the peer has finished sending early data.
            return connectionState.HandleEndOfEarlyData(this);
        }
    }
}
