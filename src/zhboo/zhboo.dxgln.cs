/*
 * Record cipher for handshake traffic whose traffic secret is supplied through SetTrafficSecret.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex;

    #endregion

    internal interface IHandshakeRecordEncryptor : IRecordCipher, meqbs, System.IDisposable
    {
        void SetTrafficSecret(ggids secret);
    }
}
