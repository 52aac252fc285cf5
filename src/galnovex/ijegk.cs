namespace galnovex
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading.Tasks;
    using Rebex.Net.Tls13.CryptoServices.KeySchedule;

    /// <summary>
    /// Contains all needed functions to process the handshake.
    /// </summary>
    internal class ijegk
    {
        /// <summary>
        /// Every step is supplied by the caller, so the handshake order lives wherever these
        /// delegates are invoked, not here. Most steps take a current state and return the next
        /// state paired with their outputs as an rwnod.
        /// </summary>
        public ijegk(lmfev connectionContext, Func<lyncd, fafpp.tmfwb, evwxl, Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>> readRecord, Func<twqcv<byte>, sxfbl.rngua, evwxl, rwnod<sxfbl.rngua, enxxq<nfyxl>>> parseMessages, Func<enxxq<nfyxl>, nfyxl, evwxl, rwnod<nfyxl, enxxq<nfyxl>>> nextMessage, Func<nfyxl, buvtq<ekxze>, evwxl, rwnod<buvtq<ekxze>, enxxq<ekxze>>> summarizeHandshake, Func<ekxze, jsmof, rwnod<jsmof, enxxq<lygyn>>> processKeyExchange, Func<lygyn, rrxva.qdacc, rwnod<rrxva.qdacc, enxxq<lygyn>>> selectCipherSuite, Func<enxxq<yuvyt>, njvcl, evwxl, Task<rwnod<njvcl, enxxq<yuvyt>>>> createServerFlight, Func<enxxq<nfyxl>, enxxq<ztsuh>> getExtensions, Func<enxxq<ztsuh>, njvcl, evwxl, Task<rwnod<njvcl, enxxq<ztsuh>>>> extractExtensions, Func<ztsuh, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> createExtensionMessage, Func<lygyn, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> createSetupMessages, Func<nfyxl, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> sendWarning, Func<enxxq<ekxze>, njvcl, evwxl, rwnod<njvcl, enxxq<ekxze>>> sendFatal, Func<enxxq<lygyn>, njvcl, evwxl, rwnod<njvcl, enxxq<lygyn>>> cleanup, ttstt helpers)
        {
            // Values are assigned once here; all setters are private, so a processor cannot be
            // rewired after construction.
            this.bodyn = connectionContext;
            this.jtube = readRecord;
            this.lrjrb = parseMessages;
            this.hnboz = nextMessage;
            this.dokio = summarizeHandshake;
            this.jhbnv = processKeyExchange;
            this.iswsg = selectCipherSuite;
            this.ogvar = createServerFlight;
            this.rxdfl = getExtensions;
            this.bvtaz = extractExtensions;
            this.btedx = createExtensionMessage;
            this.fgxhg = createSetupMessages;
            this.kbwqg = sendWarning;
            this.cffyg = sendFatal;
            this.dcfxa = cleanup;
            // The same helper object is shared with the connection; disposing it disposes the key
            // exchange that jhbnv works on.
            this.hxlpm = helpers;
        }
        /// <summary>
        /// Gets context of the server connection.
        /// </summary>
        public lmfev bodyn { get; private set; }
        /// <summary>
        /// Reads the data segments contained in a record.
        /// </summary>
        public Func<lyncd, fafpp.tmfwb, evwxl, Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>> jtube { get; private set; }
        /// <summary>
        /// Parses a segment of plaintext contained in the TLSPlaintext record into the TLS message objects.
        /// </summary>
        public Func<twqcv<byte>, sxfbl.rngua, evwxl, rwnod<sxfbl.rngua, enxxq<nfyxl>>> lrjrb { get; private set; }
        /// <summary>
        /// Parses the next TLSPlaintext record to get next message object.
        /// </summary>
        public Func<enxxq<nfyxl>, nfyxl, evwxl, rwnod<nfyxl, enxxq<nfyxl>>> hnboz { get; private set; }
        /// <summary>
        /// Summarize handshake data for exporter.
        /// </summary>
        public Func<nfyxl, buvtq<ekxze>, evwxl, rwnod<buvtq<ekxze>, enxxq<ekxze>>> dokio { get; private set; }
        /// <summary>
        /// Processes the key exchange.
        /// </summary>
        public Func<ekxze, jsmof, rwnod<jsmof, enxxq<lygyn>>> jhbnv { get; private set; }
        /// <summary>
        /// Selects cipher suite and creates TLS key schedule.
        /// </summary>
        public Func<lygyn, rrxva.qdacc, rwnod<rrxva.qdacc, enxxq<lygyn>>> iswsg { get; private set; }
        /// <summary>
        /// Creates server handshake flight, that is the remainder of first server flight.
        /// </summary>
        public Func<enxxq<yuvyt>, njvcl, evwxl, Task<rwnod<njvcl, enxxq<yuvyt>>>> ogvar { get; private set; }
        /// <summary>
        /// Gets all known and supported extensions in the parsed messages.
        /// </summary>
        public Func<enxxq<nfyxl>, enxxq<ztsuh>> rxdfl { get; private set; }
        /// <summary>
        /// Extracts required extensions from the parsed extensions.
        /// </summary>
        public Func<enxxq<ztsuh>, njvcl, evwxl, Task<rwnod<njvcl, enxxq<ztsuh>>>> bvtaz { get; private set; }
        /// <summary>
        /// Turns one extracted extension into outgoing messages, threading the njvcl state through
        /// like the other send steps.
        /// </summary>
        public Func<ztsuh, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> btedx { get; private set; }
        /// <summary>
        /// Creates TLS messages needed for server to be fully setup.
        /// </summary>
        public Func<lygyn, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> fgxhg { get; private set; }
        /// <summary>
        /// Prepares and sends a warning message.
        /// </summary>
        public Func<nfyxl, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> kbwqg { get; private set; }
        /// <summary>
        /// Prepares and sends the pre-formed or a generated fatal message.
        /// </summary>
        public Func<enxxq<ekxze>, njvcl, evwxl, rwnod<njvcl, enxxq<ekxze>>> cffyg { get; private set; }
        /// <summary>
        /// Cleanups after the completion of the server part of the handshake.
        /// </summary>
        public Func<enxxq<lygyn>, njvcl, evwxl, rwnod<njvcl, enxxq<lygyn>>> dcfxa { get; private set; }
        /// <summary>
        /// TLS connection shared helpers.
        /// </summary>
        public ttstt hxlpm { get; private set; }
    }
}
