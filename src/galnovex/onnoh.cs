/*
 * Describes a completed TLS 1.3 session for resumption: its number, certificate pair, original
 * server names, hash algorithm and optional ticket. The constructor validates the inputs and
 * derives a session id string from the session number. That id alone drives equality and hashing,
 * so two instances with the same session number compare equal whatever their other fields hold.
 */
using System;

namespace galnovex
{
    internal class onnoh : IEquatable<onnoh>
    {
        /// <summary>
        /// Format for the session id; the constructor passes the same literal rather than this
        /// constant.
        /// </summary>
        public const string mnfpp = "##{0}-{1}##";

        private int? optionalNumber;

        private string sessionId;

        private long sessionNumber;

        private rdywt certificatePair;

        private ajaat<cqquw> serverNames;

        private Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm;

        private rhmoy<zqoqt> ticket;

        public onnoh(long sessionNumber, int? optionalNumber, ectur endPointRole, rdywt certificatePair, ajaat<cqquw> originalSessionServerNames, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm, rhmoy<zqoqt> ticket)
        {
            if (certificatePair == null)
            {
                throw new ArgumentNullException("certificatePair");
            }
            // Every server name must report xomrq true; a single failing entry rejects the whole
            // list.
            using (ajaat<cqquw>.pqdbx enumerator = originalSessionServerNames.bdawn())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.xomrq)
                    {
                        throw new ArgumentException("originalSessionServerNames");
                    }
                }
            }
            if (endPointRole == ectur.yjgtu)
            {
                throw new ArgumentException("endPointRole");
            }
            // The lqnch role also requires certificatePair.xiwba.NoValue to be false.
            if (endPointRole == ectur.lqnch && certificatePair.xiwba.NoValue)
            {
                throw new ArgumentException("certificatePair");
            }
            ugwnh = sessionNumber;
            ygkjn = optionalNumber;
            // For session number 42 the inputs are "TLS 1.3" and 42, placed into the ##{0}-{1}##
            // format.
            sbltg = vsbil.qxubk("##{0}-{1}##", "TLS 1.3", ugwnh);
            erdlq = certificatePair;
            jsqax = originalSessionServerNames;
            ypcji = hashAlgorithm;
            dnixc = ticket;
        }

        public int? ygkjn
        {
            get => optionalNumber;
            private set => optionalNumber = value;
        }

        public string sbltg
        {
            get => sessionId;
            private set => sessionId = value;
        }

        public long ugwnh
        {
            get => sessionNumber;
            private set => sessionNumber = value;
        }

        public rdywt erdlq
        {
            get => certificatePair;
            private set => certificatePair = value;
        }

        public ajaat<cqquw> jsqax
        {
            get => serverNames;
            private set => serverNames = value;
        }

        public Rebex.Security.Cryptography.HashingAlgorithmId ypcji
        {
            get => hashAlgorithm;
            private set => hashAlgorithm = value;
        }

        public rhmoy<zqoqt> dnixc
        {
            get => ticket;
            private set => ticket = value;
        }

        public bool Equals(onnoh other)
        {
            if (other == null)
            {
                return false;
            }
            // Reference comparison, because the class defines no == operator; the same instance
            // skips the id comparison.
            if (this == other)
            {
                return true;
            }
            return string.Equals(sessionId, other.sessionId);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            // An exact runtime type match is required before the typed overload runs.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((onnoh)obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals, which compares only sessionId.
            return sessionId.GetHashCode();
        }

        public override string ToString()
        {
            return vsbil.yaxws("SessionId: {0}", sessionId);
        }
    }
}
