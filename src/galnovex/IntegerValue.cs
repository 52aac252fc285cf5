/*
 * Integer value of type xdjgr, kept as bytes in the RawValue buffer. An int, or a byte array
 * already in encoded form, becomes the stored bytes at construction. Caller arrays are copied, so
 * changing them later does not change the value. A byte string in either byte order is parsed and
 * then encoded the same way an int is. ToInt32 reads ptqmn back, Load fills a blank instance from a
 * whole buffer through kpdfr.teekj, and the static Process and Verify helpers only forward to
 * aqjgp.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Integer value type stored as raw bytes.
	/// </summary>
	internal class IntegerValue : RawValue
	{
		/// <summary>
		/// Creates an empty instance.
		/// </summary>
		public IntegerValue()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntegerValue"/> class with
		/// specified integer value.
		/// </summary>
		/// <param name="value">The value to set.</param>
		public IntegerValue(int value)
			: base(galnovex.impwc.xdjgr, IntegerValue.EncodeInteger(value))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntegerValue"/> class with specified data.
		/// </summary>
		/// <param name="data">The binary data.</param>
		public IntegerValue(byte[] data)
			: base(galnovex.impwc.xdjgr, IntegerValue.CopyData(data))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntegerValue"/> class by reading data from supplied byte array.
		/// </summary>
		/// <param name="binaryString">The encoded integer.</param>
		/// <param name="littleEndian"><c>true</c> if data are little endian
		/// encoded; <c>false</c> if data are big endian encoded.</param>
		public IntegerValue(byte[] binaryString, bool littleEndian)
			: this((littleEndian ? baqwu.ekxbj(binaryString) : baqwu.tjuzh(binaryString)).xcdst(true))
		{
		}

		/// <summary>
		/// Clones the caller's array so this value owns its bytes. A null array is rejected here
		/// with ArgumentNullException.
		/// </summary>
		private static byte[] CopyData(byte[] data)
		{
			if (data == null)
			{
				throw new System.ArgumentNullException("data");
			}

			return (byte[])data.Clone();
		}

		private static byte[] EncodeInteger(int value)
		{
			return ((baqwu)value).xcdst(true);
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			// Passes the type this class owns, the requested type and the flush flag to
			// kpdfr.jrjjg before base.mukxj clears the stored bytes.
			kpdfr.jrjjg(galnovex.impwc.xdjgr, p0, p1);
			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Gets the integer value encoded in the data byte array.
		/// </summary>
		/// <returns>The integer value.</returns>
		public int ToInt32()
		{
			// Reads ptqmn with baqwu.ekxbj, the same reader the byte-string constructor uses when
			// littleEndian is true.
			return baqwu.ekxbj(this.ptqmn).exjjw();
		}

		/// <summary>
		/// Loads the integer from supplied buffer.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>New instance of <see cref="IntegerValue"/> class with loaded data.</returns>
		public static IntegerValue Load(byte[] data)
		{
			IntegerValue value = new IntegerValue();
			// data.Length is read before anything else, so data must not be null. The whole
			// buffer, from offset 0, is handed to kpdfr.teekj.
			kpdfr.teekj(value, data, 0, data.Length);
			return value;
		}

		public static byte[] ProcessData(byte[] source)
		{
			return aqjgp.nsuqr(source);
		}

		public static byte[] ProcessDataRange(byte[] source, int index, int count)
		{
			// Supplies CryptoHelper.nxoax as the function aqjgp.vkfrz calls to build an exception
			// from a message string.
			return aqjgp.vkfrz(source, index, count, new System.Func<string, System.Exception>(Rebex.Security.Cryptography.CryptoHelper.nxoax));
		}

		public static bool VerifyData(byte[] first, byte[] second)
		{
			return aqjgp.tekev(first, second);
		}
	}
}
