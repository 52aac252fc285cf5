/*
 * Deletes an SSPI security context when its wrapper releases the handle.
 */
using System;
using System.Runtime.InteropServices;
using Rebex.Security.Authentication;

namespace galnovex
{
	/// <summary>
	/// Represents the wrapper class for the SafeHandle class.
	/// https://msdn.microsoft.com/en-us/library/z9hw34ax(v=vs.110).aspx
	/// </summary>
	internal class SecurityContextHandle : hkkvg
	{
		/// <summary>
		/// When overridden in a derived class, executes the code required to free the handle.
		/// https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.safehandle.releasehandle(v=vs.110).aspx
		/// </summary>
		[System.Security.SecuritySafeCritical]
		protected override void ijydb(bool forceDisposed)
		{
			// The context is deleted only when seehb() is non-zero and pwica is false, followed by
			// sdecy(); the base ijydb always runs afterward.
			if (seehb() != IntPtr.Zero && !pwica)
			{
				SspiAuthentication.DeleteSecurityContext(seehb());
				sdecy();
			}

			base.ijydb(forceDisposed);
		}
	}
}
