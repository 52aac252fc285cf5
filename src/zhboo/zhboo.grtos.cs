/*
 * Disposable database that creates sessions from parameters, keys and settings, and resumes a
 * session from a ticket.
 */
namespace zhboo
{
    /// <summary>
    /// An application session database.
    /// </summary>
    internal interface ISessionDatabase : System.IDisposable
    {
        xxcse CreateSession(uempl parameters, bhrdj keys, ipufu settings);
        xaxuc<ynxxi> ResumeSession(xaxuc<xxcse> session, miygm<byte> ticket, abfuv settings);
    }
}
