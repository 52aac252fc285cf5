/*
 * Carries the user, domain and password to native code as wide strings, each with an explicit
 * length, plus a flags word.
 */
using System;
using System.Runtime.InteropServices;

namespace galnovex
{
	/// <summary>
	/// SEC_WINNT_AUTH_IDENTITY structure.
	/// </summary>
	internal struct SecWinntAuthIdentity
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string User;
		internal int UserLength;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string Domain;
		internal int DomainLength;
		[MarshalAs(UnmanagedType.LPWStr)]
		internal string Password;
		internal int PasswordLength;
		internal int Flags;

		internal SecWinntAuthIdentity(string user, string password, string domain)
		{
			this.User = user;
			// Lengths are character counts taken from string.Length, and a null string gets length
			// 0; C# structs use sequential layout by default, so the field order above is the
			// order native code sees.
			this.UserLength = user == null ? 0 : user.Length;
			this.Password = password;
			this.PasswordLength = password == null ? 0 : password.Length;
			this.Domain = domain;
			this.DomainLength = domain == null ? 0 : domain.Length;
			this.Flags = 2; // Unicode
		}
	}
}
