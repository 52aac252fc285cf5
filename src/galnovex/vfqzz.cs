using System;

namespace galnovex
{
    /// <summary> Represents the SSL/TLS empty message. </summary>
	internal class vfqzz :
		ekxze
    {
		/// <summary>
		/// Bytes still needed to complete a partial message; zero when nothing is pending.
		/// </summary>
		private readonly int requiredBytesForFullMessage;

		/// <summary>
		/// Shared instance needing no bytes; disposing it disposes it for every user.
		/// </summary>
		public static readonly vfqzz niivx = new vfqzz();

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public vfqzz()
            : this(0)
        { }

		/// <summary> Constructor. </summary>
		public vfqzz(int requiredBytesForFullMessage)
        {
			// A negative count would be a wrong length, so it is rejected.
			if (requiredBytesForFullMessage < 0) { throw new ArgumentOutOfRangeException("requiredBytesForFullMessage"); }

			this.requiredBytesForFullMessage = requiredBytesForFullMessage;
		}

        // PROPERTIES /////////////////////////////////

        /// <summary> Gets the minimum data to read full message. </summary>
		public int RequiredBytesForFullMessage { get { oioqv(); return this.requiredBytesForFullMessage; } }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return "EmptyPseudoMessage";
		}

        // INTERNAL METHODS ///////////////////////////

        protected override int adymo/*GetContentLength*/()
        {
            // Reports the missing byte count as its length, so the header shows how much more data
            // is required.
            return this.RequiredBytesForFullMessage;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.ietef/*PseudoMessage*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            // An empty message never reaches the state machine; dispatching it always throws.
            throw new InvalidOperationException();
        }
    }
}
