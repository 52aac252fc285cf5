/*
 * Record encryptor that accepts new dujnr keys through UpdateKeys.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;

    #endregion

    internal interface IRecordEncryptor : IRecordCipher, meqbs, System.IDisposable
    {
        void UpdateKeys(dujnr keys);
    }
}
