/*
 * Models a pseudo-message that starts the server side of a handshake and carries the handshake
 * settings. It reports itself as a pseudo-message, encodes no content and uses a pseudo message
 * type. The two query methods read the certificate policy from the settings' TLS parameters to
 * decide whether a client certificate is requested and whether it is mandatory. Processing hands
 * the message to the connection state's server-handshake-start handler.
 */
using System;
using Rebex.Net;
using Rebex;

namespace galnovex
{
    /// <summary> Represents the syntetic start server handshake message. </summary>
    internal class dnbik :
        ekxze
    {
        // CONSTANTS //////////////////////////////////

        private const string Name =      // == MsgTypeToString(ServerHandshakeStart)
            "ServerHandshakeStart";

        // FIELDS /////////////////////////////////////

        private readonly efvwe handshakeSettings;

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        public dnbik(efvwe handshakeSettings)
        {
            if (handshakeSettings == null) { throw new ArgumentNullException("handshakeSettings"); }

			this.handshakeSettings = handshakeSettings;
		}

		// PROPERTIES /////////////////////////////////

		public efvwe HandshakeSettings { get { oioqv(); return handshakeSettings; } }

        // METHODS ////////////////////////////////////

        public override string pjhaq/*GetName*/()
        {
			oioqv();
			return Name;
		}

        /// <summary> Returns true. </summary>
        public override bool IsPseudoMessage { get { oioqv(); return true; } }

        // INTERNAL METHODS ///////////////////////////

        public virtual bool IsCertRequestRequired()
        {
            // Returns true for both AllowClientCertificate and RequireClientCertificate, so a
            // request is sent even when the certificate stays optional.
            oioqv();
            rhmoy<TlsParameters> parameters = HandshakeSettings.warjr;
            // The second delegate is the fallback result, false, used in place of the policy test.
            return parameters.mqypa<bool>(
                p => p.CertificatePolicy == TlsCertificatePolicy.AllowClientCertificate || p.CertificatePolicy == TlsCertificatePolicy.RequireClientCertificate,
                () => false);
        }

        public virtual bool IsMandatoryCertRequired()
        {
            // Stricter than IsCertRequestRequired: only RequireClientCertificate yields true, so
            // AllowClientCertificate gives true there but false here.
            oioqv();
            rhmoy<TlsParameters> parameters = HandshakeSettings.warjr;
            return parameters.mqypa<bool>(
                p => p.CertificatePolicy == TlsCertificatePolicy.RequireClientCertificate,
                () => false);
        }

        protected override int adymo/*GetContentLength*/()
        {
            // Nothing is encoded for this message, so a created header reports length 0.
            return 0;
        }

        protected override zutnx GetMessageType()
        {
			return zutnx.vmduk/*PseudoMessage*/;
		}

        protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState)
        {
            return connectionState.HandleServerHandshakeStart(this);
        }

        /// <summary>
        /// Nothing is released here; the settings object is left to whoever passed it in.
        /// </summary>
        protected override void pbyhi/*Dispose*/(bool disposing)
        {
        }



    }

}
