/*
 * Lets a secure socket report which side it acts on, expose its SslSettings, and receive a call
 * while a certificate is being validated.
 */
namespace zhboo
{
    #region Using Directives

    using Rebex.Net;
    using Rebex.Security.Certificates;

    #endregion

    internal interface ISecureSocket
    {
        bool IsServerSide { get; }
        void OnValidatingCertificate(Rebex.Net.SslCertificateValidationEventArgs args);
        Rebex.Net.SslSettings Settings { get; }
    }
}
