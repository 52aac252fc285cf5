/*
 * Base for key derivation routines that take a KeyDerivationParameters object and return the
 * derived bytes. Its internal constructor limits subclasses to this assembly. It follows the
 * dispose pattern: Dispose() and the finalizer both call one Dispose(bool) hook, which does
 * nothing here.
 */
using System;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Represents base class for all key derivation functions.
    /// </summary>
    public abstract class KeyMaterialDeriver : IDisposable
    {
        /// <summary>
        /// When overridden in a derived class, derives a key material.
        /// </summary>
        /// <returns>The derived key material.</returns>
        /// <param name="parameters"><see cref="KeyDerivationParameters"/> that contains details about key material derivation.</param>
        public abstract byte[] DeriveKeyMaterial(KeyDerivationParameters parameters);

        internal KeyMaterialDeriver()
        {
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="KeyMaterialDeriver"/> class and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        internal virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="KeyMaterialDeriver"/> class.
        /// </summary>
        ~KeyMaterialDeriver()
        {
            // Runs only when Dispose() was never called; false tells overrides to leave managed
            // objects alone.
            Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by the <see cref="KeyMaterialDeriver"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit release the finalizer is suppressed, so Dispose(false) does not
            // run a second time.
            GC.SuppressFinalize(this);
        }

    }
}
