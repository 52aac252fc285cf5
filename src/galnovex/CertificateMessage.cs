/*
 * Converts the handshake's certificate message between raw bytes and a list of per-certificate
 * byte blocks. One constructor parses a received message: it skips a four-byte header, reads a
 * three-byte list length, then reads certificates that each carry a three-byte length prefix. The
 * other constructor fills the list from a local chain. Both set certListLength to the sum of each
 * entry's prefix plus its bytes, and gzqss and irclw rely on that total when sizing and writing
 * the message. ycdrn turns the stored entries back into a chain.
 */
using Rebex;
using Rebex.Net;
using Rebex.Security.Certificates;
using System;
using System.Collections.Generic;

namespace galnovex
{
    // RFC 5246 7.4.2.
    // 
    // opaque ASN.1Cert<1..2^24-1>;
    // 
    // struct {
    // ASN.1Cert certificate_list<1..2^24-1>;
    // } Certificate;

    internal class CertificateMessage : TlsHandshakeMessage
    {
        /// <summary>
        /// Each entry holds one certificate's bytes in chain order, and Length is used as its byte
        /// count.
        /// </summary>
        private List<twqcv<byte>> certificates;
        /// <summary>
        /// Counts the three-byte prefix of every entry, so it equals the list-length field written
        /// on the wire.
        /// </summary>
        private int certListLength; //total cert list length

        public override int gzqss
        {
            get
            {
                // Four header bytes, plus the three-byte list length, plus the list. Two
                // certificates of 1000 and 800 bytes give 1806 + 7 = 1813.
                return certListLength + 7;
            }
        }

        public override void irclw(byte[] buff, int offset)
        {
            base.irclw(buff, offset);
            // Skips the four bytes the base call wrote; all lengths that follow are written
            // big-endian.
            offset += 4;

            buff[offset] = (byte)(certListLength >> 16 & 0xFF);
            buff[offset + 1] = (byte)(certListLength >> 8 & 0xFF);
            buff[offset + 2] = (byte)(certListLength & 0xFF);
            offset += 3;

            for (int i = 0; i < certificates.Count; i++)
            {
                twqcv<byte> cert = certificates[i];
                buff[offset] = (byte)(cert.Length >> 16 & 0xFF);
                buff[offset + 1] = (byte)(cert.Length >> 8 & 0xFF);
                buff[offset + 2] = (byte)(cert.Length & 0xFF);
                offset += 3;
                // Copies the entry's bytes right after its prefix, so buff must hold gzqss bytes
                // from the starting offset.
                cert.ozscp(new twqcv<byte>(buff, offset));
                offset += cert.Length;
            }
        }

        public CertificateChain ycdrn()
        {
            // An empty list yields null rather than an empty chain.
            if (certificates.Count == 0)
                return null;

            CertificateChain chain = new CertificateChain();

            foreach (twqcv<byte> cert in certificates)
            {
                Certificate c = new Certificate(cert.ladlc());
                chain.Add(c);
            }

            return chain;
        }

        public CertificateMessage(byte[] msg, int offset, int length) : base(nuqfi.mhtia)
        {
            int pos = offset + 4;
            // The header and the list-length field must both fit inside the given length.
            if (offset + length < pos + 3)
            {
                throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "Certificate"));
            }

            // Big-endian 24-bit value, so bytes 00 03 20 give 800.
            int len = msg[pos] * 0x10000 + msg[pos + 1] * 0x100 + msg[pos + 2];
            certListLength = len;
            pos += 3;

            int end = pos + len;

            certificates = new List<twqcv<byte>>();

            while (pos < end)
            {
                // Each prefix and body is checked against the message bounds before copying, so a
                // list length that claims more than is present throws here.
                if (offset + length < pos + 3)
                {
                    throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "Certificate"));
                }

                len = msg[pos] * 0x10000 + msg[pos + 1] * 0x100 + msg[pos + 2];

                if (offset + length < pos + 3 + len || end < pos + 3 + len)
                {
                    throw new TlsException(mdqmh.gcsto, vsbil.yaxws("Invalid {0} message.", "Certificate"));
                }

                // Copies into a fresh array, so entries hold no reference to msg.
                byte[] cert = new byte[len];
                System.Array.Copy(msg, pos + 3, cert, 0, len);
                certificates.Add(new twqcv<byte>(cert));
                pos += 3 + len;
            }
        }


        public CertificateMessage(CertificateChain chain, TlsParameters parameters) : base(nuqfi.mhtia)
        {
            certificates = new List<twqcv<byte>>();

            // A null chain, or one without a leaf, leaves the list empty, so only the seven fixed
            // bytes are written.
            if (chain != null && chain.LeafCertificate != null)
            {
                using (twqcv<rnyyq>.czoeb e = onntf.ytuli(chain, parameters.fbrst).innkr())
                {
                    while (e.MoveNext())
                    {
                        rnyyq item = e.Current;
                        certificates.Add(item.fcyiz);
                    }
                }
            }

            certListLength = 0;
            for (int i = 0; i < certificates.Count; i++)
            {
                certListLength += 3 + certificates[i].Length;
            }
        }
    }
}
