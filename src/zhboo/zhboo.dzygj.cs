/*
 * Kinds of PKCS#12 items: None, Key or Certificate, valued 0 to 2.
 */
namespace zhboo
{
    internal enum Pkcs12ItemKind
    {
        None = 0,
        Key = 1,
        Certificate = 2
    }
}
