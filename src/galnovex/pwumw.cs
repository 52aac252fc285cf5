using System;
using System.Runtime.InteropServices;

namespace galnovex
{
	/// <summary>
	/// Pins the array under a byte view so native code can address it; qwpqb pins and gives the
	/// address of the first viewed byte, xhrph unpins.
	/// </summary>
	internal sealed class pwumw
	{
		private readonly twqcv<byte> view;

		private GCHandle handle;

		private pwumw(twqcv<byte> view)
		{
			this.view = view;
		}

		public static explicit operator pwumw(twqcv<byte> view)
		{
			return new pwumw(view);
		}

		/// <summary>
		/// Number of viewed bytes.
		/// </summary>
		public int hmizf
		{
			get { return view.vczol; }
		}

		/// <summary>
		/// Pins the array and returns the address of the first viewed byte.
		/// </summary>
		public IntPtr qwpqb()
		{
			if (view.yqnzg == null)
			{
				throw new InvalidOperationException("The view has no array.");
			}
			if (!handle.IsAllocated)
			{
				handle = GCHandle.Alloc(view.yqnzg, GCHandleType.Pinned);
			}
			return Marshal.UnsafeAddrOfPinnedArrayElement(view.yqnzg, view.yuhze);
		}

		/// <summary>
		/// Unpins the array.
		/// </summary>
		public void xhrph()
		{
			if (handle.IsAllocated)
			{
				handle.Free();
			}
		}
	}
}
