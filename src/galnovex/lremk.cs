/*
 * Static CNG helpers that read integer and struct properties from algorithm or object handles,
 * convert between bits and bytes, and map a hash size in bytes to a hash-algorithm value. Property
 * reads go through BCryptGetProperty with a caller-sized buffer, and kfisz.lpnbs receives each
 * status code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

namespace galnovex
{
	[SecuritySafeCritical]
	internal static class lremk
	{
		/// <summary>
		/// These three constants match the hash sizes in bytes that tfbfv accepts.
		/// </summary>
		public const int mskdv = 20;

		public const int wmhum = 32;

		public const int ccxpr = 64;

		public static kfisz.clclg insrm = new kfisz.clclg(IntPtr.Zero);

		public static int muaiv(int byteCount)
		{
			return byteCount * 8;
		}

		public static int ztwtk(string propertyName, SafeHandle objHandle)
		{
			if (objHandle == null)
			{
				throw new ArgumentNullException("objHandle");
			}
			// Properties read here must be four-byte integers, because the buffer is fixed at 4
			// bytes.
			byte[] buffer = new byte[4];
			int pcbResult = 0;
			kfisz.lpnbs(kfisz.BCryptGetProperty(objHandle, propertyName, buffer, buffer.Length, ref pcbResult, 0));
			return BitConverter.ToInt32(buffer, 0);
		}

		public static kfisz.mipow dvyjz(bsbhm algHandle)
		{
			return GetProperty<kfisz.mipow>("AuthTagLength", (kfisz.pulfo)algHandle);
		}

		public static KeySizes[] qvmua(bsbhm algHandle)
		{
			kfisz.jagxc algInfo = GetProperty<kfisz.jagxc>(kfisz.snnnm, (kfisz.pulfo)algHandle);
			return new KeySizes[1] { auopv(algInfo) };
		}

		public static KeySizes auopv(kfisz.jagxc lengths)
		{
			return new KeySizes(lengths.xpjxc, lengths.jimld, lengths.nivbg);
		}

		public static kfisz.mxnzh tfbfv(int hashSize)
		{
			// Sizes are in bytes. For example, a 32-byte Q selects jtyzr, and any other size, such
			// as 48, throws.
			switch (hashSize)
			{
			case 20:
				return kfisz.mxnzh.dxvdh;
			case 32:
				return kfisz.mxnzh.jtyzr;
			case 64:
				return kfisz.mxnzh.cdsja;
			default:
				throw new ArgumentOutOfRangeException("hashSize");
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static int mdweh(int bitCount)
		{
			// Shifting drops any leftover bits, so 12 bits gives 1 byte.
			return bitCount >> 3;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool zmopp(int value, int minimum, int maximum)
		{
			return jtlnn.avpuv(value, minimum, maximum);
		}

		public static Tuple<kfisz.clclg, int> ahzuc(bsbhm algHandle)
		{
			// Returns null unless one of the two xevry flags is set; otherwise the caller owns the
			// returned buffer and must dispose it.
			if (!xevry.admjh && !xevry.xqdhj)
			{
				return null;
			}
			int size = ztwtk(kfisz.pqwca, (kfisz.pulfo)algHandle);
			return Tuple.Create(new kfisz.clclg(Marshal.AllocHGlobal(size)), size);
		}

		private static TR GetProperty<TR>(string propertyName, SafeHandle algHandle)
		{
			if (algHandle == null)
			{
				throw new ArgumentNullException("algHandle");
			}
			if (algHandle.IsInvalid)
			{
				throw new ArgumentException("algHandle");
			}
			// TR must be a marshalable struct sized to the property. Its bytes are copied out into
			// a managed value before the buffer is freed.
			int size = Marshal.SizeOf<TR>();
			using (kfisz.clclg buffer = new kfisz.clclg(Marshal.AllocHGlobal(size)))
			{
				int pcbResult = 0;
				kfisz.lpnbs(kfisz.BCryptGetProperty(algHandle, propertyName, buffer.DangerousGetHandle(), size, ref pcbResult, 0));
				return Marshal.PtrToStructure<TR>(buffer.DangerousGetHandle());
			}
		}
	}
}
