/*
 * Mirrors a native security buffer descriptor in sequential layout: a version, the size passed as
 * allocSize, and a pointer to the buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace galnovex
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct SecurityBufferDescriptor
	{
		private int version; // == 0
		private int size;
		private IntPtr address;

		public SecurityBufferDescriptor(IntPtr address, int allocSize)
		{
			this.version = 0;
			this.size = allocSize;
			this.address = address;
		}
	}
}
