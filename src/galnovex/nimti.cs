using System;
using System.Collections.Generic;
using Rebex.Net;
using Rebex;

namespace galnovex
{
	/// <summary> Represents the SSL/TLS EncryptedExtensions message. </summary>
	internal class nimti :
		ekxze, vtijz
	{
		// CONSTANTS //////////////////////////////////

		public const string nxxse =       // == MsgTypeToString(EncryptedExtensions)
			"EncryptedExtensions";

		// FIELDS /////////////////////////////////////

		private vtijz extensions;

		// CONSTRUCTORS ///////////////////////////////

		/// <summary> Constructor. </summary>
		public nimti(dqgwr header, vtijz extensions)
            : base(header)
		{
			// Extensions are required; a given header must carry the EncryptedExtensions type.
			if (extensions == null) { throw new ArgumentNullException("extensions"); }
			if (header != null && header.zatrk/*msgType*/ != zutnx.voxnn/*EncryptedExtensions*/) { throw new ArgumentException("header"); }
			
			this.extensions = extensions;
        }

        /// <summary> Constructor. </summary>
        public nimti(vtijz extensions)
            : this((dqgwr)null, extensions)
        {}

        // PROPERTIES /////////////////////////////////

        /// <summary> Gets the Extensions. </summary>
        public IEnumerable<qiird> zuafg/*Extensions*/ { get { oioqv(); return extensions.zuafg/*Extensions*/; } }

        /// <summary> Gets the last Extension. </summary>
        public rhmoy<qiird> LastExtension { get { oioqv(); return extensions.LastExtension; } }

        /// <summary> Gets the length of encoded Extensions. </summary>
        public int guakl/*EncodedLength*/ { get { oioqv(); return extensions.guakl/*EncodedLength*/; } }

        /// <summary> Gets the first occurence of Extension with the specified ExtensionType. </summary>
        public rhmoy<qiird> FirstOccurrence(gnrok extensionType) { oioqv(); return extensions.FirstOccurrence(extensionType); }

        /// <summary> Returns encoded length of Extensions. </summary>
        public int dlpze/*EncodedLength*/() { oioqv(); return extensions.dlpze/*EncodedLength*/(); }

        /// <summary> Checks the occurrence of the specified extension type. </summary>
        public bool ValidOccurrence(gnrok extensionType) { oioqv(); return extensions.ValidOccurrence(extensionType); }

        /// <summary> Adds the specified Extension at the end of sequence. </summary>
        public void ncjhb/*Add*/(qiird extension) { oioqv(); extensions.ncjhb/*Add*/(extension); }

        /// <summary> Recreates the extensions. </summary>
        public void ResetExtensionsAndRecreate() { oioqv(); extensions.ResetExtensionsAndRecreate(); }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return nxxse;
		}

        public override string ToString()
        {
			oioqv();
			return cwzrh/*Builder*/.wnsda(this, new uphue()).ToString();
		}

        // INTERNAL METHODS ///////////////////////////

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            return connectionState.HandleEncryptedExtensions(this);
        }

        /// <summary>
        /// Two bytes for the extension block's length prefix, then the encoded extensions.
        /// </summary>
        protected override int adymo/*GetContentLength*/()
        {
            return 2 + this.dlpze/*EncodedLength*/();
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.voxnn/*EncryptedExtensions*/;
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
