using System;
using System.Collections.Generic;

namespace galnovex
{
    /// <summary> Represents the SSL/TLS NewSessionTicket messages. </summary>
    internal class fdfkn :
        ekxze, vtijz
    {
		public const string hmanq =   // == MsgTypeToString(NewSessionTicket)
			"NewSessionTicket";

		/// <summary>
		/// Stored as 32-bit values, matching the four bytes each takes in the length count.
		/// </summary>
		private readonly uint ticketLifetime;
		private readonly uint ticketAgeAdd;
		[twiit]private twqcv<byte> ticketNonce;
		[twiit]private twqcv<byte> ticket;
		/// <summary>
		/// Tickets built from resumption info get an empty extension set.
		/// </summary>
		private vtijz extensions;

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public fdfkn(dqgwr header, uint ticketLifetime, uint ticketAgeAdd, twqcv<byte> ticketNonce, twqcv<byte> ticket, vtijz extensions)
            : base(header)
        {
            if (extensions == null) { throw new ArgumentNullException("extensions"); }
            if (header != null && header.zatrk/*msgType*/ != zutnx.wizja/*NewSessionTicket*/) { throw new ArgumentException("header"); }
            // The ticket must be valid; an invalid nonce is not rejected here.
            if (ticket.uvgli/*IsInvalid*/) { throw new ArgumentException("ticket"); }
            
			this.ticketLifetime = ticketLifetime;
			this.ticketAgeAdd = ticketAgeAdd;
            this.ticketNonce = ticketNonce;
            this.ticket = ticket;
			this.extensions = extensions;
        }

        /// <summary> Constructor. </summary>
        public fdfkn(uint ticketLifetime, uint ticketAgeAdd, twqcv<byte> ticketNonce, twqcv<byte> ticket, vtijz extensions)
            : this((dqgwr)null, ticketLifetime, ticketAgeAdd, ticketNonce, ticket, extensions)
        {}

        /// <summary> Constructor. </summary>
        public fdfkn(dblte ticketInfo)
            : this(ticketInfo.eaxiz/*TicketLifetime*/, ticketInfo.eacdm/*TicketAgeAdd*/, ticketInfo.jzood/*TicketNonce*/, ticketInfo.hohpr/*Ticket*/, zyngk.btdla/*Empty*/)
        {}

        // PROPERTIES /////////////////////////////////

        /// <summary> Gets the value of ticket_lifetime. </summary>
        public uint hevdw/*TicketLifetime*/ { get { oioqv(); return ticketLifetime; } }

        /// <summary> Gets the value of ticket_age_add. </summary>
        public uint ucump/*TicketAgeAdd*/ { get { oioqv(); return ticketAgeAdd; } }

        /// <summary> Gets the ticket_nonce content. </summary>
        public twqcv<byte> ycppf/*TicketNonce*/ { get { oioqv(); return ticketNonce; } }

        /// <summary> Gets the ticket content. </summary>
        public twqcv<byte> atwhg/*Ticket*/ { get { oioqv(); return ticket; } }
        
        /// <summary>
        /// Packs lifetime, age add, nonce and ticket for resumption; extensions are not included.
        /// </summary>
        public dblte ResumptionInfo()
            { oioqv(); return new dblte(this.hevdw/*TicketLifetime*/, this.ucump/*TicketAgeAdd*/, this.ycppf/*TicketNonce*/, this.atwhg/*Ticket*/); }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return hmanq;
		}

        /// <summary> Gets the Extensions. </summary>
        public IEnumerable<qiird> zuafg/*Extensions*/ { get { oioqv(); return extensions.zuafg/*Extensions*/; } }

        /// <summary> Gets the last Extension. </summary>
        public rhmoy<qiird> LastExtension { get { oioqv(); return extensions.LastExtension; } }

        /// <summary> Gets the length of encoded Extensions. </summary>
        public int guakl/*EncodedLength*/ { get { oioqv(); return extensions.guakl/*EncodedLength*/; } }

        /// <summary> Gets the first occurence of Extension with the specified ExtensionType. </summary>
        public rhmoy<qiird> FirstOccurrence(gnrok extensionType) { oioqv(); return extensions.FirstOccurrence(extensionType); }

        /// <summary> Returns encoded length of Extensions. </summary>
        public int dlpze/*EncodedLength*/ () { oioqv(); return extensions.dlpze/*EncodedLength*/ (); }

        /// <summary> Checks the occurrence of the specified extension type. </summary>
        public bool ValidOccurrence(gnrok extensionType) { oioqv(); return extensions.ValidOccurrence(extensionType); }

        /// <summary> Adds the specified Extension at the end of sequence. </summary>
        public void ncjhb/*Add*/(qiird extension) { oioqv(); extensions.ncjhb/*Add*/(extension); }

        /// <summary> Recreates the extensions. </summary>
        public void ResetExtensionsAndRecreate() { oioqv(); extensions.ResetExtensionsAndRecreate(); }

        public override string ToString()
        {
			oioqv();
			return cwzrh/*Builder*/.pnhnh(this, new uphue()).ToString();
		}

        // INTERNAL METHODS ///////////////////////////

        protected override int adymo/*GetContentLength*/()
        {
            // 4 for the lifetime and 4 for the age add, then a one-byte nonce length and the
            // nonce. Then a two-byte ticket length and the ticket, and two bytes for the extension
            // block length with the extensions.
            return 4+4 + 1 + this.ycppf.Length + 2 + this.atwhg.Length + 2 + dlpze();
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.wizja/*NewSessionTicket*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            return connectionState.HandleNewSessionTicket(this);
        }

        protected override void pbyhi/*Dispose*/(bool disposing)
        {
            if (disposing)
            {
                vtijz temp = extensions;
                // Only the caller that swaps the field to null disposes the extensions, so they
                // are disposed once.
                if (temp != null && System.Threading.Interlocked.CompareExchange<vtijz>(ref extensions, (vtijz)null, temp) != null)
                    temp.Dispose();
            }
            base.pbyhi/*Dispose*/(disposing);
        }
    }
}
