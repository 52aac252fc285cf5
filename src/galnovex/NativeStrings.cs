/*
 * Copies a managed string into newly allocated unmanaged memory as UTF-16, and passes null through
 * as a zero pointer.
 */
using System.Security;

namespace galnovex
{
    internal static class NativeStrings
    {
        [System.Security.SecuritySafeCritical]
        public static nint StringToHGlobalUni(string value)
        {
            if (value == null)
            {
                return System.IntPtr.Zero;
            }
            // The caller owns the returned block and must release it with Marshal.FreeHGlobal.
            return System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
        }
    }
}
