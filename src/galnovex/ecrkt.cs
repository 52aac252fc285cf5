/*
 * Models a content-free pseudo-message that tells the connection state to send a new session
 * ticket. The private constructor leaves the static wpely as the only instance, so all callers
 * share it. Processing hands it to the state's matching handler.
 */
namespace galnovex
{
    /// <summary> Represents the SendNewSessionTicket pseudo-message. </summary>
    internal class ecrkt :
        ekxze
    {
        // CONSTANTS //////////////////////////////////

        public static ecrkt wpely = new ecrkt();

        // CONSTRUCTORS ///////////////////////////////

        private ecrkt()
        { }

        // PROPERTIES /////////////////////////////////

        /// <summary> Returns true. </summary>
        public override bool IsPseudoMessage { get { oioqv(); return true; } }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return "SendNewSessionTicketPseudoMessage";
		}

        // INTERNAL METHODS ///////////////////////////

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            return connectionState.HandleSendNewSessionTicketPseudoMessage(this);
        }

        protected override int adymo/*GetContentLength*/()
        {
            // Nothing is encoded, so a created header reports length 0.
            return 0;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.kwtbi/*PseudoMessage*/;
		}
    }
}
