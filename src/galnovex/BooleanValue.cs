/*
 * Boolean value of type ljhmh, stored as a single byte: 255 for true and 0 for false. GetValue
 * reads the byte back, and Load fills a blank instance from a buffer.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Boolean value type.
	/// </summary>
	internal class BooleanValue : RawValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BooleanValue"/> class.
		/// </summary>
		public BooleanValue()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BooleanValue"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public BooleanValue(bool value)
			: base(impwc.ljhmh, BooleanValue.Encode(value))
		{
		}

		private static byte[] Encode(bool value)
		{
			return new byte[] { value ? (byte)255 : (byte)0 };
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode and length.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			// Checks the requested type against ljhmh before the base clears the stored byte.
			kpdfr.jrjjg(impwc.ljhmh, p0, p1);
			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Gets the boolean value.
		/// </summary>
		public bool GetValue()
		{
			// Only a single byte equal to 255 reads as true. Null data, {1}, {0} and a two-byte
			// array such as {255, 0} all give false.
			byte[] temp = this.ptqmn;
			if (temp == null)
				return false;
			if (temp.Length != 1)
				return false;
			return temp[0] == 255;
		}

		/// <summary>
		/// Loads the boolean value from supplied buffer.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>New instance of <see cref="BooleanValue"/> class with loaded data.</returns>
		public static BooleanValue Load(byte[] data)
		{
			BooleanValue value = new BooleanValue();
			// data.Length is read at once, so a null buffer fails here. The whole buffer, from
			// offset 0, goes to kpdfr.teekj.
			kpdfr.teekj(value, data, 0, data.Length);
			return value;
		}
	}
}
