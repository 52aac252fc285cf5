/*
 * Holds small SSH client records and runs the two key-exchange methods. SshChannelExitStatus,
 * SshForwardingHandle and SshAuthenticationRequestItem carry exit details, a queue of forwarded
 * channels, and prompt and response pairs. jbrgf tracks whether a request has been answered. uvdcf
 * (classic Diffie-Hellman) and bpdcf (elliptic curve) send the client's public value and read the
 * server's reply. Each builds a qskym deriver over the shared secret, hashes versions, init
 * payloads, host key and public values into the exchange hash, and checks the server's signature
 * with ylcbh, throwing on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galnovex;
namespace Rebex.Net
{
    class SshChannelExitStatus
    {
        long exitCode;
        string signalName;
        bool coreDumped;
        string errorMessage;

        
        public long ExitCode { get { return exitCode; } }

        
        public string SignalName { get { return signalName; } }

        
        public bool CoreDumped { get { return coreDumped; } }

        
        public string ErrorMessage { get { return errorMessage; } }

        /// <summary>
        /// Until this runs, ExitCode reports 0.
        /// </summary>
        internal void ndwki(uint code)
        {
            exitCode = code;
        }

        /// <summary>
        /// Sets all signal details in one call; until then they stay null and false.
        /// </summary>
        internal void nbwlw(string signal, bool dumped, string error)
        {
            signalName = signal;
            coreDumped = dumped;
            errorMessage = error;
        }

        internal SshChannelExitStatus()
        {
        }
    }
}
namespace Rebex.Net
{
    class SshForwardingHandle
    {
        string address;
        int port;
        object tag;

        /// <summary>
        /// Channels waiting to be taken from this handle; every access locks the queue itself.
        /// </summary>
        readonly Queue<kijra> channels;

        public string Address
        {
            get { return address; }
            internal set { address = value; }
        }

        public int Port
        {
            get { return port; }
            internal set { port = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        internal SshForwardingHandle()
        {
            channels = new Queue<kijra>();
        }

        internal void wmpls(kijra channel)
        {
            lock (channels)
            {
                channels.Enqueue(channel);
            }
        }

        /// <summary>
        /// Returns the oldest queued channel, or null when none is waiting, instead of letting
        /// Queue.Dequeue throw on empty.
        /// </summary>
        internal kijra ezhvn()
        {
            lock (channels)
            {
                if (channels.Count == 0)
                    return null;

                return channels.Dequeue();
            }
        }
    }
    [Serializable]
    class SshAuthenticationRequestItem
    {
        string prompt;
        string response;
        bool isSecret;

        /// <summary>
        /// Prompt text and secrecy are fixed here; only Response can change afterwards.
        /// </summary>
        internal SshAuthenticationRequestItem(string promptText, bool secret)
        {
            prompt = promptText;
            isSecret = secret;
        }

        public string Prompt
        {
            get { return prompt; }
        }

        public string Response
        {
            get { return response; }
            set { response = value; }
        }

        public bool IsSecret
        {
            get { return isSecret; }
        }
    }
}
namespace galnovex
{
    /// <summary>
    /// Pairs a request with its handler and records when it is finished. syncRoot guards completed
    /// and results.
    /// </summary>
    class jbrgf
    {
        readonly object syncRoot;
        readonly vdifw request;
        readonly cvpsn handler;
        bool completed;
        object[] results;

        
        public bool hdxiu
        {
            get
            {
                lock (syncRoot)
                {
                    return completed;
                }
            }
        }

        
        public object[] rmuxu
        {
            get
            {
                return results; }
        }


        
        public vdifw ioaep { get { return request; } }

        
        public cvpsn ldtjg { get { return handler; } }

        
        public jbrgf(vdifw requestItem, cvpsn handlerItem)
        {
            syncRoot = new object();

            request = requestItem;
            handler = handlerItem;
        }

        
        /// <summary>
        /// Stores the response's values and marks the request done in one locked step.
        /// </summary>
        public void fkjhv(xyned response)
        {
            lock (syncRoot)
            {
                results = response.qarrj;
                completed = true;
            }
        }

        
        /// <summary>
        /// Marks the request done without storing anything, so rmuxu stays null unless fkjhv ran
        /// earlier.
        /// </summary>
        public void gqwxa()
        {
            lock (syncRoot)
            {
                completed = true;
            }
        }
    }
    /// <summary>
    /// Classic Diffie-Hellman over the fixed group chosen by groupId; hashAlgorithm serves both the
    /// exchange hash and key derivation.
    /// </summary>
    class uvdcf : wgmrd
    {
        readonly int groupId;
        readonly Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm;

        public uvdcf(int group, string name, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgId):
            base(name)
        {
            groupId = group;
            hashAlgorithm = hashAlgId;
        }

        public override void wwrbd(Rebex.Net.SshSession session, byte[] clientVersion, byte[] serverVersion, byte[] clientKexInit, byte[] serverKexInit, out qskym deriver, out byte[] exchangeHash, out Rebex.Net.SshPublicKey serverKey)
        {
            session.khjsr(Rebex.LogLevel.Debug, "Negotiating key.");

            byte[] f, g, p, h, signature;
            using (Rebex.Security.Cryptography.AsymmetricKeyAlgorithm keyExchange = new Rebex.Security.Cryptography.AsymmetricKeyAlgorithm())
            {
                
                Rebex.Security.Cryptography.DiffieHellmanParameters dhParams = Rebex.Security.Cryptography.AsymmetricKeyAlgorithm.sptln(groupId);
                keyExchange.ImportKey(dhParams);

                int minDh = session.Parameters.MinimumDiffieHellmanKeySize;
                // KeySize reports the bit length of the imported group, which is logged beside the
                // session's minimum; a smaller group is refused.
                int keySize = keyExchange.KeySize;
                session.pgojw(Rebex.LogLevel.Debug, "Using {0}-bit Diffie-Hellman prime (minimum allowed size is {1} bits).", keySize, minDh);
                if (keySize < minDh)
                    throw new Rebex.Net.SshException(msxzs.zsbcw, SshErrorMessages.WeakDiffieHellmanPrime);

                // we generate a public value and send it
                f = wgmrd.iwsga(keyExchange.mkmwk());
                vjrin ds = new vjrin(f);
                session.jeeoq(ds, true);

                // we recieve peer's response
                g = session.lmjpt(owgqv.lqipp);
                ujheq reader = new ujheq(g, 0, g.Length, Rebex.EncodingTools.ASCII);

                // Reply fields are read in this order. p is then used as the host-key blob, h as
                // the server's public value, and signature as the signature.
                signature = reader.ubfgx();
                p = reader.tqtiv();
                h = reader.lchvk();

                
                
                
                
                // The secret is computed from h inside the using block, before keyExchange is
                // disposed, and the deriver keeps it for all later hashing.
                byte[] sharedSecret = wgmrd.iwsga(keyExchange.ggmpp(h));
                deriver = new iunag(hashAlgorithm, sharedSecret);
            }

            // verify host key
            abuna(session);

            // calculate session id
            MemoryStream stm = new MemoryStream();
            // Fields enter the exchange hash in this fixed order, which the server's signature
            // covers. Any change in order or content makes verification fail.
            wgmrd.pkvzk(stm, clientVersion);
            wgmrd.pkvzk(stm, serverVersion);
            wgmrd.pkvzk(stm, clientKexInit);
            wgmrd.pkvzk(stm, serverKexInit);
            wgmrd.pkvzk(stm, p);
            wgmrd.pkvzk(stm, f);
            wgmrd.pkvzk(stm, h);

            // A null append makes the secret the last input, after every field above.
            exchangeHash = deriver.cffgn(stm.ToArray(), null);

            // verify signature
            Rebex.Net.SshException ex = ylcbh(p, exchangeHash, signature, out serverKey);
            if (ex != null)
                throw ex;
        }
    }
    /// <summary>
    /// Elliptic-curve Diffie-Hellman on curveName. keySize is in bits and sizes the secret's length
    /// header when the CNG deriver is used.
    /// </summary>
    class bpdcf : wgmrd
    {
        readonly string curveName;
        readonly Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm;
        readonly int keySize;

        public bpdcf(string name, string curve, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgId, int size):
            base(name)
        {
            curveName = curve;
            hashAlgorithm = hashAlgId;
            keySize = size;
        }
        public override void wwrbd(Rebex.Net.SshSession session, byte[] clientVersion, byte[] serverVersion, byte[] clientKexInit, byte[] serverKexInit, out qskym deriver, out byte[] exchangeHash, out Rebex.Net.SshPublicKey serverKey)
        {
            session.khjsr(Rebex.LogLevel.Debug, "Negotiating key.");

            Rebex.Security.Cryptography.AsymmetricKeyAlgorithm keyExchange = new Rebex.Security.Cryptography.AsymmetricKeyAlgorithm();
            byte[] q_c, k_s_value, q_s, s_sig;
            try
            {
                keyExchange.ppgnh(Rebex.Security.Cryptography.AsymmetricKeyAlgorithmId.ECDH, curveName, 0);

                q_c = keyExchange.mkmwk();
                ywhje initMessage = new ywhje(q_c);

                session.jeeoq(initMessage, true);

                // we recieve server's response
                byte[] message = session.lmjpt(owgqv.lqipp);
                jbpxh reply = new jbpxh(message, 0, message.Length, Rebex.EncodingTools.ASCII);

                k_s_value = reply.jwlhb();
                q_s = reply.gsfho();
                s_sig = reply.rsfej();
            }
            catch
            {
                keyExchange.Dispose();
                throw;
            }

            // When dxfut returns null, a CNG deriver is built that keeps the secret inside. wjsuk
            // then owns keyExchange and disposes it in jznnq, so the local reference is dropped.
            // Otherwise the returned bytes go through aqjgp.clixd to become iunag's secret, and
            // keyExchange is disposed here.
            byte[] inside = keyExchange.dxfut(q_s);

            if (inside == null)
            {
                Rebex.Security.Cryptography.KeyMaterialDeriver keyMaterialDeriver = keyExchange.GetKeyMaterialDeriver(q_s);
                deriver = new wjsuk(keyMaterialDeriver, keyExchange, hashAlgorithm);
                keyExchange = null;
            }
            else
            {
                byte[] n = aqjgp.clixd(inside);
                deriver = new iunag(hashAlgorithm, n);
                keyExchange.Dispose();
            }

            // verify host key
            abuna(session);

            // calculate session id
            MemoryStream stm = new MemoryStream();

            wgmrd.pkvzk(stm, clientVersion);
            wgmrd.pkvzk(stm, serverVersion);
            wgmrd.pkvzk(stm, clientKexInit);
            wgmrd.pkvzk(stm, serverKexInit);
            // The host-key blob and both public points replace the classic exchange's p, f and h
            // in the same positions.
            wgmrd.pkvzk(stm, k_s_value);
            wgmrd.pkvzk(stm, q_c);
            wgmrd.pkvzk(stm, q_s);

            wjsuk specialDerivator = deriver as wjsuk;

            if (specialDerivator != null)
            {
                session.khjsr(Rebex.LogLevel.Debug, "Using MS CNG key material deriver.");

                
                // Bytes for the curve size, rounded up: 256 bits give 32 and 521 give 66. The
                // first try declares one extra zero byte before the secret, so the length is i +
                // 1. If the signature fails, the header becomes plain length i and the hash is
                // recomputed. Both header forms are tried this way without reading the secret.
                int i = (keySize + 7) / 8;
                specialDerivator.nrlwn(i, -1);

                exchangeHash = deriver.cffgn(stm.ToArray(), null);

                Rebex.Net.SshException error = ylcbh(k_s_value, exchangeHash, s_sig, out serverKey);
                // A good signature shows the padded header was right, so the deriver keeps it for
                // key derivation.
                if (error == null)
                    return;

                specialDerivator.nrlwn(i, 0);
            }

            exchangeHash = deriver.cffgn(stm.ToArray(), null);

            Rebex.Net.SshException m = ylcbh(k_s_value, exchangeHash, s_sig, out serverKey);
            if (m != null)
            {
                // On the CNG path, the error is tagged with the deriver in use, so the failure can
                // be traced to it.
                if (specialDerivator != null)
                {
                    session.khjsr(Rebex.LogLevel.Info, "Signature validation failed, possibly due to unsuitable key material deriver.");
                    m.ocxdn = "MicrosoftKeyDeriver";
                }
                throw m;
            }

        }
    }
}
