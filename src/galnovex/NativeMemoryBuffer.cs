/*
 * Owns a block of unmanaged memory from Marshal.AllocHGlobal and offers typed reads and writes at
 * byte offsets into it, each passed straight to Marshal. Factory methods allocate a buffer sized
 * to a byte array or a UTF-16 string and copy the data in. ToArray and GetBytes copy data back out
 * into managed arrays. Static overloads work on any address the caller gives rather than on this
 * buffer. Dispose, or the finalizer if Dispose is never called, frees the block once and zeroes
 * the pointer, after which the buffer must not be used.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace galnovex
{
	internal class NativeMemoryBuffer : IDisposable
	{
		private int length;

		/// <summary>
		/// Start of the allocated block; Dispose sets it to IntPtr.Zero and checks it to tell
		/// whether the block is already freed.
		/// </summary>
		private IntPtr pointer;

		/// <summary>
		/// Dispose frees the block only when this is set, and the constructor always sets it.
		/// </summary>
		private bool ownsMemory;

		public int Length
		{
			get
			{
				return this.length;
			}
		}

		[SecuritySafeCritical]
		public NativeMemoryBuffer(int size)
		{
			this.ownsMemory = true;
			this.length = size;
			this.pointer = Marshal.AllocHGlobal(size);
		}

		[SecuritySafeCritical]
		public IntPtr GetPointer()
		{
			return this.pointer;
		}

		[SecuritySafeCritical]
		public void WriteByte(int offset, byte value)
		{
			// Offsets here and in the other instance reads and writes are not checked against
			// Length, so the caller keeps offset plus the value's size within the block.
			Marshal.WriteByte(this.pointer, offset, value);
		}

		[SecuritySafeCritical]
		public byte ReadByte(int offset)
		{
			return Marshal.ReadByte(this.pointer, offset);
		}

		[SecuritySafeCritical]
		internal static void WriteInt64(IntPtr address, int offset, long value)
		{
			// The static overloads act on the address they are given, not on this buffer's block.
			Marshal.WriteInt64(address, offset, value);
		}

		[SecuritySafeCritical]
		internal static long ReadInt64(IntPtr address, int offset)
		{
			return Marshal.ReadInt64(address, offset);
		}

		[SecuritySafeCritical]
		public void WriteInt64(int offset, long value)
		{
			Marshal.WriteInt64(this.pointer, offset, value);
		}

		[SecuritySafeCritical]
		public long ReadInt64(int offset)
		{
			return Marshal.ReadInt64(this.pointer, offset);
		}

		[SecuritySafeCritical]
		public void WriteInt32(int offset, int value)
		{
			Marshal.WriteInt32(this.pointer, offset, value);
		}

		[SecuritySafeCritical]
		public int ReadInt32(int offset)
		{
			return Marshal.ReadInt32(this.pointer, offset);
		}

		[SecuritySafeCritical]
		public void WriteInt16(int offset, short value)
		{
			Marshal.WriteInt16(this.pointer, offset, value);
		}

		[SecuritySafeCritical]
		public short ReadInt16(int offset)
		{
			return Marshal.ReadInt16(this.pointer, offset);
		}

		[SecuritySafeCritical]
		internal static void WriteIntPtr(IntPtr address, int offset, IntPtr value)
		{
			Marshal.WriteIntPtr(address, offset, value);
		}

		[SecuritySafeCritical]
		internal static IntPtr ReadIntPtr(IntPtr address, int offset)
		{
			return Marshal.ReadIntPtr(address, offset);
		}

		[SecuritySafeCritical]
		public void WriteIntPtr(int offset, IntPtr value)
		{
			Marshal.WriteIntPtr(this.pointer, offset, value);
		}

		[SecuritySafeCritical]
		public IntPtr ReadIntPtr(int offset)
		{
			return Marshal.ReadIntPtr(this.pointer, offset);
		}

		[SecuritySafeCritical]
		internal byte[] ReadByteArray(int offset)
		{
			// Reads a length-prefixed block: a 32-bit count at offset, then a pointer to the data
			// at offset + IntPtr.Size; in a 64-bit process with offset 16, the count is at 16 and
			// the pointer at 24.
			int num = Marshal.ReadInt32(this.pointer, offset);
			byte[] array = new byte[num];
			// A count of zero gives an empty array without reading the pointer, and a negative
			// count makes the array allocation throw OverflowException.
			if (num > 0)
			{
				Marshal.Copy(this.ReadIntPtr(offset + IntPtr.Size), array, 0, num);
			}
			return array;
		}

		[SecuritySafeCritical]
		public static string PtrToStringAnsi(IntPtr address)
		{
			return Marshal.PtrToStringAnsi(address);
		}

		[SecuritySafeCritical]
		public static string PtrToStringAnsi(IntPtr address, int count)
		{
			return Marshal.PtrToStringAnsi(address, count);
		}

		[SecuritySafeCritical]
		internal void CopyFrom(byte[] source, int sourceOffset, int count, int destinationOffset)
		{
			// Adds the offset to the block address as a 64-bit value, so a destinationOffset of 4
			// starts writing at the fifth byte of the block.
			IntPtr destination = new IntPtr(this.pointer.ToInt64() + (long)destinationOffset);
			Marshal.Copy(source, sourceOffset, destination, count);
		}

		[SecuritySafeCritical]
		internal void CopyTo(int sourceOffset, int count, byte[] destination, int destinationOffset)
		{
			Marshal.Copy(new IntPtr(this.pointer.ToInt64() + (long)sourceOffset), destination, destinationOffset, count);
		}

		public static NativeMemoryBuffer FromBytes(byte[] data)
		{
			NativeMemoryBuffer buffer = new NativeMemoryBuffer(data.Length);
			buffer.CopyFrom(data, 0, data.Length, 0);
			return buffer;
		}

		public static NativeMemoryBuffer FromUnicodeString(string text)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(text);
			// UTF-16 takes two bytes per char, and two more bytes hold a terminating zero char:
			// "ab" needs 4 bytes, so the buffer is 6 bytes and the zero goes at offsets 4 and 5.
			NativeMemoryBuffer buffer = new NativeMemoryBuffer(bytes.Length + 2);
			buffer.CopyFrom(bytes, 0, bytes.Length, 0);
			buffer.WriteInt16(bytes.Length, 0);
			return buffer;
		}

		[SecuritySafeCritical]
		public byte[] ToArray()
		{
			byte[] array = new byte[this.length];
			Marshal.Copy(this.pointer, array, 0, this.length);
			return array;
		}

		public byte[] GetBytes(int offset, int len)
		{
			// The offset must lie in [0, Length) and the range must end at or before Length: with
			// Length 10, offset 8 and len 2 pass, but len 3 throws.
			if (offset < 0 || offset >= this.length)
			{
				throw new ArgumentOutOfRangeException("offset");
			}
			if (offset + len > this.length)
			{
				throw new ArgumentOutOfRangeException("len");
			}
			byte[] array = new byte[len];
			this.CopyTo(offset, len, array, 0);
			return array;
		}

		public void Dispose()
		{
			this.Dispose(true);
			// The block has already been freed, so the finalizer has nothing left to do.
			GC.SuppressFinalize(this);
		}

		[SecuritySafeCritical]
		protected virtual void Dispose(bool disposing)
		{
			// Because the pointer is zeroed after freeing, later calls from Dispose or the
			// finalizer do nothing, and the block is freed at most once.
			if (this.pointer != IntPtr.Zero)
			{
				if (this.ownsMemory)
				{
					Marshal.FreeHGlobal(this.pointer);
				}
				this.pointer = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Runs only when Dispose was never called and frees the block in the same way.
		/// </summary>
		~NativeMemoryBuffer()
		{
			this.Dispose(false);
		}
	}
}
