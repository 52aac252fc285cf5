namespace galnovex
{
    /// <summary> Represents the syntetic EntryNewState message. </summary>
    internal class yclbn :
        ekxze
    {
		/// <summary>
		/// The state the machine left, or no value for the shared instance.
		/// </summary>
		private rhmoy<lygyn> fromStateOrig;

        private const string Name = "EntryNewStatePseudoMessage";

		/// <summary>
		/// Shared instance with no source state; disposing it affects every user.
		/// </summary>
		private static readonly yclbn instance = new yclbn();

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public yclbn(rhmoy<lygyn> fromStateOrig)
        {
			FromStateOrig = fromStateOrig;
		}

        /// <summary> Constructor. </summary>
        private yclbn()
            : this(rhmoy<lygyn>.tlfzp)
		{}

		// PROPERTIES /////////////////////////////////

		/// <summary> Gets the value of FromStateOrig. </summary>
		public rhmoy<lygyn> FromStateOrig
		{
			get { return fromStateOrig; }
			private set { fromStateOrig = value; }
		}

        /// <summary> Returns true. </summary>
        public override bool IsPseudoMessage { get { oioqv(); return true; } }

        // METHODS ////////////////////////////////////

		/// <summary> Gets the shared instance. </summary>
		public static yclbn gfxmt/*Instance*/ { get { return instance; } }



        /// <summary>
        /// Pseudo-step with no wire form; content length is zero.
        /// </summary>
        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return Name;
		}

        // INTERNAL METHODS ///////////////////////////

        protected override int adymo/*GetContentLength*/()
        {
            return 0;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.cjkom/*PseudoMessage*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            // Lets the state machine run its entry actions after a change of state.
            return connectionState.HandleEntryNewStatePseudoMessage(this);
        }

    }
}
