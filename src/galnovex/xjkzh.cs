namespace galnovex
{
    /// <summary> Represents the syntetic message that initiates a key update. </summary>
    internal class xjkzh :
        ekxze
    {
        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public xjkzh()
        {}

        // PROPERTIES /////////////////////////////////

        /// <summary> Returns true. </summary>
        public override bool IsPseudoMessage { get { oioqv(); return true; } }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
            oioqv();
            // A pseudo-step with no wire form, so content length is zero.
            return "InitKeyUpdatePseudoMessage";
        }

        // INTERNAL METHODS ///////////////////////////

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            // Hands the key update start to the state machine; nothing is read from or written to
            // the wire.
            return connectionState.HandleInitKeyUpdatePseudoMessage(this);
        }

        protected override int adymo/*GetContentLength*/()
        {
            return 0;
        }

        protected override zutnx GetMessageType()
        {
            return zutnx.zeiaf/*PseudoMessage*/;
        }
    }
}
