/*
 * Provides one shared instance per agent kind (OpenSSH, Pageant and legacy Pageant), each created
 * lazily on first access through its static property. A property throws
 * PlatformNotSupportedException when its matching support check fails. Each instance owns a key
 * store built with its agent type and 200, and GetVirtualKeyStoreInternal returns whatever that
 * store's deyua gives. The three support properties all read the same xevry.eqytu value, so they
 * give the same answer when read together.
 */
namespace Rebex.Net {
    using System;
    using galnovex;

    /// <summary>
    /// Represents the SSH authentication agent - service for keeping private keys for user authentication.
    /// </summary>
    internal abstract class SshAuthenticationAgent {
        /// <summary>
        /// These are the texts for the PlatformNotSupportedException thrown by the matching static
        /// property, one per agent kind.
        /// </summary>
        private const string OpenSshAgentNotSupportedMessage = "OpenSSH authentication agent is not supported on this platform.";
        private const string PageantNotSupportedMessage = "Pageant authentication agent is not supported on this platform.";
        private const string LegacyPageantNotSupportedMessage = "Legacy Pageant authentication agent is not supported on this platform.";
        /// <summary>
        /// Lazy&lt;T&gt; built with no arguments creates the instance through its parameterless
        /// constructor and, in its default thread-safe mode, only once even when several threads
        /// read Value at the same time; that instance is reused for every later read.
        /// </summary>
        static readonly Lazy<OpenSshAgentImpl> s_openSshAgent = new Lazy<OpenSshAgentImpl>();
        static readonly Lazy<PageantImpl> s_pageant = new Lazy<PageantImpl>();
        /// <summary>
        /// The legacy Pageant instance is separate from the Pageant one, and each constructor makes
        /// its own store, so the two kinds never share a key store.
        /// </summary>
        static readonly Lazy<LegacyPageantImpl> s_legacyPageant = new Lazy<LegacyPageantImpl>();

        /// <summary>
        /// Gets the type of authentication agent.
        /// </summary>
        /// <value>The type of authentication agent.</value>
        public abstract SshAuthenticationAgentType Type { get; }

        /// <summary>
        /// Each nested subclass returns the one store it created in its constructor, so repeated
        /// reads give the same object.
        /// </summary>
        internal abstract afxxm VirtualKeyStore { get; }

        /// <summary>
        /// Calls deyua on the current store on every call, so whether the result is cached depends
        /// on that method, not on this one.
        /// </summary>
        internal ajaat<bxrpv> GetVirtualKeyStoreInternal() {
            return this.VirtualKeyStore.deyua();
        }

        /// <summary>
        /// Gets the OpenSSH authentication agent.
        /// </summary>
        /// <value>The OpenSSH authentication agent.</value>
        /// <example>
        /// <code>
        /// if (SshAuthenticationAgent.IsOpenSshAgentSupported) {
        /// 	// OpenSSH agent can be used.
        /// 	var agent = SshAuthenticationAgent.OpenSshAgent;
        /// } else {
        /// 	// OpenSSH agent can not be used.
        /// }
        /// </code>
        /// </example>
        public static SshAuthenticationAgent OpenSshAgent {
            get {
                // The check runs before Value is read, so on an unsupported platform no instance
                // is ever created.
                if(!IsOpenSshAgentSupported) {
                    throw new PlatformNotSupportedException(OpenSshAgentNotSupportedMessage);
                }

                // The first read builds the instance; later reads return that same object.
                return s_openSshAgent.Value;
            }
        }

        /// <summary>
        /// Gets the Pageant authentication agent.
        /// </summary>
        /// <value>The Pageant authentication agent.</value>
        /// <example>
        /// <code>
        /// if (SshAuthenticationAgent.IsPageantSupported) {
        /// 	// Pageant agent can be used.
        /// 	var agent = SshAuthenticationAgent.Pageant;
        /// } else {
        /// 	// Pageant agent can not be used.
        /// }
        /// </code>
        /// </example>
        public static SshAuthenticationAgent Pageant {
            get {
                // The Pageant check also runs before Value is read, as in OpenSshAgent.
                if(!IsPageantSupported) {
                    throw new PlatformNotSupportedException(PageantNotSupportedMessage);
                }

                return s_pageant.Value;
            }
        }


        /// <summary>
        /// Gets the legacy Pageant authentication agent.
        /// </summary>
        /// <value>The legacy Pageant authentication agent.</value>
        /// <example>
        /// <code>
        /// if (SshAuthenticationAgent.IsLegacyPageantSupported) {
        /// 	// Pageant agent can be used.
        /// 	var agent = SshAuthenticationAgent.LegacyPageant;
        /// } else {
        /// 	// Pageant agent can not be used.
        /// }
        /// </code>
        /// </example>
        public static SshAuthenticationAgent LegacyPageant {
            get {
                if(!IsLegacyPageantSupported) {
                    throw new PlatformNotSupportedException(LegacyPageantNotSupportedMessage);
                }

                return s_legacyPageant.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it is possible to use the OpenSSH authentication agent.
        /// </summary>
        /// <value><c>true</c> if it is possible to use the OpenSSH authentication agent; otherwise, <c>false</c>.</value>
        /// <example>
        /// <code>
        /// if (SshAuthenticationAgent.IsOpenSshAgentSupported) {
        /// 	// OpenSSH agent can be used.
        /// 	var agent = SshAuthenticationAgent.OpenSshAgent;
        /// } else {
        /// 	// OpenSSH agent can not be used.
        /// }
        /// </code>
        /// </example>
        public static bool IsOpenSshAgentSupported => xevry.eqytu;

        /// <summary>
        /// Gets a value indicating whether it is possible to use the Pageant authentication agent.
        /// </summary>
        /// <value><c>true</c> if it is possible to use the Pageant authentication agent; otherwise, <c>false</c>.</value>
        /// <example>
        /// <code>
        /// if (SshAuthenticationAgent.IsPageantSupported) {
        /// 	// Pageant agent can be used.
        /// 	var agent = SshAuthenticationAgent.Pageant;
        /// } else {
        /// 	// Pageant agent can not be used.
        /// }
        /// </code>
        /// </example>
        public static bool IsPageantSupported => xevry.eqytu;

        /// <summary>
        /// Gets a value indicating whether it is possible to use the legacy Pageant authentication agent.
        /// </summary>
        /// <value><c>true</c> if it is possible to use the legacy Pageant authentication agent; otherwise, <c>false</c>.</value>
        /// <example>
        /// <code>
        /// if (SshAuthenticationAgent.IsLegacyPageantSupported) {
        /// 	// Pageant agent can be used.
        /// 	var agent = SshAuthenticationAgent.LegacyPageant;
        /// } else {
        /// 	// Pageant agent can not be used.
        /// }
        /// </code>
        /// </example>
        public static bool IsLegacyPageantSupported => xevry.eqytu;

        /// <summary>
        /// This is the OpenSSH agent; its store is created once in the constructor and returned by
        /// VirtualKeyStore for the life of the object.
        /// </summary>
        internal sealed class OpenSshAgentImpl : SshAuthenticationAgent {
            readonly afxxm m_virtualKeyStore;

            public OpenSshAgentImpl() {
                // The store is created with the same agent type that this class reports from Type,
                // which keeps the two in step.
                m_virtualKeyStore = new xfxtv<rufau>(SshAuthenticationAgentType.OpenSsh, 200);
            }

            public override SshAuthenticationAgentType Type => SshAuthenticationAgentType.OpenSsh;

            internal override afxxm VirtualKeyStore => m_virtualKeyStore;
        }

        /// <summary>
        /// Same shape as OpenSshAgentImpl, but built and reported as Pageant.
        /// </summary>
        internal sealed class PageantImpl : SshAuthenticationAgent {
            readonly afxxm m_virtualKeyStore;

            public PageantImpl() {
                m_virtualKeyStore = new xfxtv<rufau>(SshAuthenticationAgentType.Pageant, 200);
            }

            public override SshAuthenticationAgentType Type => SshAuthenticationAgentType.Pageant;

            internal override afxxm VirtualKeyStore => m_virtualKeyStore;
        }

        /// <summary>
        /// Unlike the other two, its store uses rueeb instead of rufau as the type argument, with
        /// the same 200.
        /// </summary>
        internal sealed class LegacyPageantImpl : SshAuthenticationAgent {
            readonly afxxm m_virtualKeyStore;

            public LegacyPageantImpl() {
                m_virtualKeyStore = new xfxtv<rueeb>(SshAuthenticationAgentType.LegacyPageant, 200);
            }

            public override SshAuthenticationAgentType Type => SshAuthenticationAgentType.LegacyPageant;

            internal override afxxm VirtualKeyStore => m_virtualKeyStore;
        }
    }



}
