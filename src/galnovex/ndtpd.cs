/*
 * The kind of a general name, valued by its context tag number (RFC 5280, 4.2.1.6).
 */
namespace galnovex
{
    /// <summary>
    /// 3 and 5 are skipped. A cast integer in those gaps is not a defined member.
    /// </summary>
    enum ndtpd : int
    {
        qsoop = 0,
        cvfny = 1,
        chwzv = 2,
        qhmwb = 4,
        dzrib = 6,
        prslu = 7,
    }
}
