/*
 * Single-byte value of type wqsau, kept in the RawValue buffer. It can be built from an int,
 * copied from an array, or made to share the caller's array. wvbhi reads it back as a number only
 * when exactly one byte is stored. Load fills a blank instance through kpdfr.teekj.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Value type for storing one byte only (0..255 decimal).
	/// </summary>
	internal class xurvh : RawValue
	{
		public int? wvbhi{
			get
			{
				var octetArray = this.ptqmn;
				// Null data, or any length other than one byte, gives null. An empty array and a
				// two-byte array both give null.
				if (octetArray == null || octetArray.Length != 1)
				{
					return null;
				}
				return octetArray[0];
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xurvh"/> class.
		/// </summary>
		internal xurvh()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xurvh"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public xurvh(int value)
			: this(new byte[] { (byte)value }, false)
		{
			// This check runs after the chained constructor has already stored the cast byte. A
			// value such as 256 is rejected with the exception built by dbrab.jsxtt.
			if (value < 0 || value > 255)
			{
				throw dbrab.jsxtt("value", value, "Value must be in range of 0-255.");
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xurvh"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public xurvh(byte[] data)
			: this(data, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="xurvh" /> class.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="copyData">if set to <c>true</c> the data are copied.</param>
		public xurvh(byte[] data, bool copyData)
			: base(impwc.wqsau, copyData ? xurvh.CopyData(data) : data)
		{
		}

		/// <summary>
		/// Clones the array for the copying constructors. The int constructor skips this because
		/// its one-byte array is new and held only by this instance.
		/// </summary>
		private static byte[] CopyData(byte[] data)
		{
			if (data == null)
			{
				throw new System.ArgumentNullException("data");
			}

			return (byte[])data.Clone();
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode and length.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			// Checks the requested type against wqsau before the base clears the stored byte.
			kpdfr.jrjjg(impwc.wqsau, p0, p1);
			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Loads the byte value from supplied buffer.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>New instance of <see cref="xurvh"/> class with loaded data.</returns>
		public static xurvh Load(byte[] data)
		{
			xurvh value = new xurvh();
			kpdfr.teekj(value, data, 0, data.Length);
			return value;
		}
	}
}
