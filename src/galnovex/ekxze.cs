/*
 * Base class for handshake messages and pseudo-messages. It lazily builds the header from the
 * subclass's message type and adymo length, keeps the raw encoded bytes, and copies their first 4
 * bytes into the header whenever the raw data is set. Content defaults to the raw data. kaonc
 * checks the arguments and then dispatches to the subclass, which calls the matching handler on
 * the connection state. Most members run oioqv first, so they go through the disposed check.
 */
using System;

namespace galnovex
{
    /// <summary> Represents the base of SSL/TLS handshake messages. </summary>
    internal abstract class ekxze :
        IDisposable
    {
        // FIELDS /////////////////////////////////////

        private bool isDisposed;
        private dqgwr header;
        /// <summary>
        /// Full encoded message, header included; Content returns it unless a subclass overrides
        /// that.
        /// </summary>
        private twqcv<byte> rawData;

        // CONSTRUCTORS ///////////////////////////////

        /// <summary> Constructor. </summary>
        protected ekxze(dqgwr header)
        {
            this.header = header;
            this.isDisposed = false;
        }

        /// <summary> Constructor. </summary>
        protected ekxze()
            : this((dqgwr)null)
        {}

        // PROPERTIES /////////////////////////////////

        /// <summary> Gets the handshake header; it is created from the message if it was not given. </summary>
        public dqgwr onaag/*Header*/ { get { oioqv(); return header ?? (header = CreateHeader()); } }

        public virtual twqcv<byte> odkjo/*RawData*/
        {
            get
            {
                oioqv();
                return rawData;
            }
            set
            {
                oioqv();
                rawData = value;
                // Setting raw data reads onaag, so a header is created here if none exists; the
                // subclass fields used by adymo must already be set.
                UpdateHeaderPrefix();
            }
        }

        public virtual twqcv<byte> llgxb/*Content*/ { get { oioqv(); return odkjo; } }

        /// <summary> Returns false. </summary>
        public virtual bool IsPseudoMessage { get { oioqv(); return false; } }

        // METHODS ////////////////////////////////////

        public abstract string pjhaq/*GetName*/();

        public void Dispose()
        {
            pbyhi/*Dispose*/(true);
            // The flag is set only after pbyhi runs, so subclass cleanup can still use members
            // that call oioqv.
            isDisposed = true;
        }

        public virtual enxxq<lygyn> kaonc(jsmof connectionState)
        {
            oioqv();
            if (connectionState == null) { throw new ArgumentNullException("connectionState"); }

            return BuildToStateSimulateMove(connectionState);
        }

        public virtual rhmoy<wiwjy> GetRequestedProtocolVersion()
        {
            // No version by default; hello messages override this.
            return rhmoy<wiwjy>.tlfzp;
        }

        public override string ToString()
        {
            oioqv();
            return pjhaq();
        }

        // INTERNAL METHODS ///////////////////////////

        protected abstract int adymo/*GetContentLength*/();

        protected abstract zutnx GetMessageType();

        protected abstract enxxq<lygyn> BuildToStateSimulateMove(jsmof connectionState);

        protected virtual dqgwr CreateHeader()
        {
            oioqv();
            // The length is the content size only; for a KeyUpdate, adymo returns 1, so the header
            // length is 1.
            return new dqgwr(GetMessageType(), (hmjek)adymo());
        }

        protected virtual void pbyhi/*Dispose*/(bool disposing)
        {
        }

        protected virtual void oioqv/*CheckDisposed*/()
        {
            if (isDisposed)
                mvphh.vatvz(GetType());
        }

        // PRIVATE STUFF //////////////////////////////

        private void UpdateHeaderPrefix()
        {
            // For a 16-byte Finished message (4 header bytes plus 12 verify bytes), the prefix
            // becomes bytes 0 to 3; invalid raw data clears the prefix instead.
            onaag.gtwpv = rawData.uvgli ? twqcv<byte>.nmkwy : rawData.Slice(0, dqgwr.HandshakeHeaderSize);
        }
    }
}
