/*
 * Native CNG (bcrypt.dll) declarations: the key blob headers that the blob formatters size their
 * buffers by, the property structures read from algorithm providers, the memory and algorithm
 * handles, and the calls that use them. The calls run only on Windows; the managed blob code
 * needs only the structure sizes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;

namespace galnovex
{
	[SecurityCritical]
	internal static class kfisz
	{
		private const string LibraryName = "bcrypt.dll";

		/// <summary>
		/// BCRYPT_KEY_LENGTHS property name.
		/// </summary>
		public const string snnnm = "KeyLengths";

		/// <summary>
		/// BCRYPT_OBJECT_LENGTH property name.
		/// </summary>
		public const string pqwca = "ObjectLength";

		/// <summary>
		/// HASHALGORITHM_ENUM: the hash a version 2 DSA key is generated with.
		/// </summary>
		public enum mxnzh
		{
			dxvdh = 0,
			jtyzr = 1,
			cdsja = 2
		}

		/// <summary>
		/// BCRYPT_DH_KEY_BLOB: magic and key length, followed by P, G, Y and (private form) X.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct redif
		{
			public int Magic;

			public int KeyLength;
		}

		/// <summary>
		/// BCRYPT_DH_PARAMETER_HEADER: total length, magic and key length, followed by P and G.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct oinmt
		{
			public int Length;

			public int Magic;

			public int KeyLength;
		}

		/// <summary>
		/// BCRYPT_DSA_KEY_BLOB (version 1): magic, key length, counter, 20-byte seed and 20-byte Q,
		/// followed by P, G, Y and (private form) X.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct jpsqg
		{
			public int Magic;

			public int KeyLength;

			public fixed byte Count[4];

			public fixed byte Seed[20];

			public fixed byte Q[20];
		}

		/// <summary>
		/// BCRYPT_DSA_KEY_BLOB_V2: magic, key length, hash algorithm, standard version, seed and
		/// group lengths and counter, followed by seed, Q, P, G, Y and (private form) X.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct vfmve
		{
			public int Magic;

			public int KeyLength;

			public mxnzh HashAlgorithm;

			public int StandardVersion;

			public int SeedLength;

			public int GroupSize;

			public fixed byte Count[4];
		}

		/// <summary>
		/// BCRYPT_KEY_LENGTHS_STRUCT: smallest and largest key length in bits and the step between.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct jagxc
		{
			public int xpjxc;

			public int jimld;

			public int nivbg;
		}

		/// <summary>
		/// BCRYPT_AUTH_TAG_LENGTHS_STRUCT: smallest and largest tag length in bytes and the step
		/// between.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct mipow
		{
			public int MinLength;

			public int MaxLength;

			public int Increment;
		}

		/// <summary>
		/// Unmanaged memory from Marshal.AllocHGlobal, freed when the handle is released.
		/// </summary>
		public sealed class clclg : SafeHandleZeroOrMinusOneIsInvalid
		{
			public clclg(IntPtr memory)
				: base(true)
			{
				SetHandle(memory);
			}

			protected override bool ReleaseHandle()
			{
				Marshal.FreeHGlobal(handle);
				return true;
			}
		}

		/// <summary>
		/// BCRYPT_ALG_HANDLE of an open algorithm provider.
		/// </summary>
		public sealed class pulfo : SafeHandleZeroOrMinusOneIsInvalid
		{
			public pulfo()
				: base(true)
			{
			}

			protected override bool ReleaseHandle()
			{
				return BCryptCloseAlgorithmProvider(handle, 0) == 0;
			}
		}

		/// <summary>
		/// Throws for any status other than success.
		/// </summary>
		public static void lpnbs(int status)
		{
			if (status != 0)
			{
				throw new CryptographicException(status);
			}
		}

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int BCryptOpenAlgorithmProvider(out pulfo phAlgorithm, string pszAlgId, string pszImplementation, int dwFlags);

		[DllImport(LibraryName)]
		private static extern int BCryptCloseAlgorithmProvider(IntPtr hAlgorithm, int dwFlags);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int BCryptGetProperty(SafeHandle hObject, string pszProperty, byte[] pbOutput, int cbOutput, ref int pcbResult, int dwFlags);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int BCryptGetProperty(SafeHandle hObject, string pszProperty, IntPtr pbOutput, int cbOutput, ref int pcbResult, int dwFlags);
	}
}
