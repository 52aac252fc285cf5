/*
 * Implements IConnectionScopedServices through one shared instance whose property accessors and
 * methods all throw InvalidOperationException. The exception tells the caller to register an
 * ITlsConnectionInfo implementation in the TLS connection scoped services. No state is stored, so
 * any read, write or call on a member fails at that point.
 */
using System;
using Rebex.Net;

namespace galnovex
{
    internal class SecureConnectionScopedServicesSupportClass : IConnectionScopedServices
    {
        private const string SuppliedButUnusedMessage =
            "You should register ITlsConnectionInfo implementation in the TLS connection scoped services.";

        /// <summary>
        /// The private constructor leaves Instance as the only object of this class.
        /// </summary>
        private SecureConnectionScopedServicesSupportClass()
        {
        }

        public Option<PublicKeyAlgorithm> ClientCertPublicKeyMaker
        {
            // Getters throw as well as setters, so even inspecting a value fails.
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        public Option<TlsCipher> ClientCertPrivateKeyMaker
        {
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        public ReadOnlyArray<TlsCipherSuiteInfo> ConnectionSupportedTypesCapability
        {
            get { throw SuppliedButUnusedError(); }
        }

        public TlsCipherSuiteInfo SelectedTlsCipher
        {
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        public bool HandshakeFinished
        {
            get { throw SuppliedButUnusedError(); }
        }

        public string ApplicationLayerProtocol
        {
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        public ArraySlice<byte> PreSharedKey
        {
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        public int PreSharedOffset
        {
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        public int? SessionEarlyLimit
        {
            get { throw SuppliedButUnusedError(); }
            set { throw SuppliedButUnusedError(); }
        }

        /// <summary>
        /// CanSend and CanReadReceived throw rather than return false, so a caller cannot treat
        /// this instance as a connection that is merely not ready.
        /// </summary>
        public bool CanSend()
        {
            throw SuppliedButUnusedError();
        }

        public bool CanReadReceived()
        {
            throw SuppliedButUnusedError();
        }

        /// <summary>
        /// Builds a new exception on each call, and each member throws it itself, so the stack
        /// trace points at the member that was touched.
        /// </summary>
        private static InvalidOperationException SuppliedButUnusedError()
        {
            return new InvalidOperationException(SuppliedButUnusedMessage);
        }

        /// <summary>
        /// Created during type initialization; since the constructor is private, this is the one
        /// object callers can obtain.
        /// </summary>
        public static readonly SecureConnectionScopedServicesSupportClass Instance = new SecureConnectionScopedServicesSupportClass();
    }
}
