/*
 * PKCS#12 content flags; All equals Keys (1) OR Certificates (2).
 */
namespace zhboo
{
    [System.Flags()]
    internal enum Pkcs12ContentTypes
    {
        Keys = 0x1,
        Certificates = 0x2,
        All = 0x3
    }
}
