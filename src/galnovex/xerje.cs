/*
 * OCTET STRING node: a raw byte block of type elifm, stored in the RawValue buffer. The constructors copy the whole
 * array or a slice of it by default. Only the (data, false) form keeps the caller's array, so
 * later changes to that array show up in ptqmn and in what is sent. regwc builds a blank instance
 * and fills it from a buffer.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Value type for storing a block of raw bytes.
	/// </summary>
	internal class xerje : RawValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="xerje"/> class.
		/// </summary>
		internal xerje()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xerje"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public xerje(byte[] data)
			: this(data, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xerje"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">First index to be stored as a data.</param>
		/// <param name="length">Length of the data.</param>
		public xerje(byte[] data, int index, int length)
			: this(CopyRange(data, index, length), true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xerje"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="copyData">If set to <c>true</c> the data are copied.</param>
		public xerje(byte[] data, bool copyData)
			: base(galnovex.impwc.elifm, copyData ? xerje.CopyRange(data, 0, data.Length) : data)
		{
		}

		/// <summary>
		/// Copies length bytes starting at index. Array.Copy throws when index plus length runs
		/// past the end of data, for example index 2 with length 5 on a 6-byte array.
		/// </summary>
		private static byte[] CopyRange(byte[] data, int index, int length)
		{
			if (data == null)
			{
				throw new System.ArgumentNullException("data");
			}

			byte[] numArray = new byte[length];
			System.Array.Copy(data, index, numArray, 0, length);
			return numArray;
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode and length.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			// Checks the requested type against elifm before base.mukxj resets the buffer.
			kpdfr.jrjjg(impwc.elifm, p0, p1);
			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Loads the value from supplied buffer.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>New instance of <see cref="xerje"/> class with loaded data.</returns>
		public static xerje regwc(byte[] data)
		{
			xerje value = new xerje();
			// The internal blank constructor leaves ptqmn null until the whole buffer, from offset
			// 0, has been fed in by kpdfr.teekj.
			kpdfr.teekj(value, data, 0, data.Length);
			return value;
		}
	}
}
