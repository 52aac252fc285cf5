/*
 * Holds the name, legacy-store choice and scope for a key that is about to be imported, and turns
 * the last two into an import flag word. These values are fixed at construction because every
 * setter is private, and the shorter constructors all chain to the three-argument one.
 * NativeCngKey reads KeyName and GetImportFlags when importing, and KeyName and IsMachineKey when
 * reopening the key.
 */
using galnovex;
using System;

namespace galnovex
{
    /// <summary>
    /// Represents CNG key creation parameters.
    /// </summary>
    internal class CngKeyCreationOptions
    {
        private string keyName;
        private bool writeToLegacyStore;
        private xfrvx scope;

        /// <summary>
        /// With no arguments the name is a fresh GUID string, so each call names a different key;
        /// legacy-store writing is off and scope is xfrvx.rfcyw.
        /// </summary>
        public CngKeyCreationOptions() : this(System.Guid.NewGuid().ToString())
        {
        }

        public CngKeyCreationOptions(string keyName) : this(keyName, false, xfrvx.rfcyw)
        {
        }

        public CngKeyCreationOptions(string keyName, xfrvx scope) : this(keyName, false, scope)
        {
        }

        public CngKeyCreationOptions(string keyName, bool writeToLegacyStore, xfrvx scope)
        {
            KeyName = keyName;
            WriteToLegacyStore = writeToLegacyStore;
            Scope = scope;
        }

        public string KeyName
        {
            get
            {
                return keyName;
            }

            private set
            {
                keyName = value;
            }
        }

        public bool WriteToLegacyStore
        {
            get
            {
                return writeToLegacyStore;
            }

            private set
            {
                writeToLegacyStore = value;
            }
        }

        public xfrvx Scope
        {
            get
            {
                return scope;
            }

            private set
            {
                scope = value;
            }
        }

        /// <summary>
        /// Indicates whether the key belongs to the machine key store rather than the current user.
        /// </summary>
        public bool IsMachineKey
        {
            get
            {
                return Scope == xfrvx.rqokm;
            }
        }

        /// <summary>
        /// Gets flags describing the key to be imported.
        /// </summary>
        public uint GetImportFlags()
        {
            uint flags = 0;
            // Example: legacy store on and scope rqokm give 0 | 512 | 32 = 544; with neither set
            // the result is 0.
            flags = WriteToLegacyStore ? flags | 512u : flags;
            flags = Scope == xfrvx.rqokm ? flags | 32u : flags;
            return flags;
        }
    }
}
