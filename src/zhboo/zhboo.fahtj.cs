/*
 * Record decryptor that likewise accepts new dujnr keys through UpdateKeys.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;

    #endregion

    internal interface IRecordDecryptor : qubvt, meqbs, System.IDisposable
    {
        void UpdateKeys(dujnr keys);
    }
}
