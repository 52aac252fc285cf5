/*
 * Three alert levels: None is zero, Warning one, Fatal two.
 */
namespace zhboo
{
    internal enum AlertLevel
    {
        None = 0,
        Warning = 1,
        Fatal = 2
    }
}
