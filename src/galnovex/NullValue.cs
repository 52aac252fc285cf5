/*
 * Value type for the NULL marker. It carries type jzrrp and an empty byte array, so sending it
 * writes no payload bytes, and its text form is NULL.
 */
namespace galnovex
{
	/// <summary>
	/// A special value type NULL.
	/// </summary>
	internal class NullValue : RawValue
	{
		/// <summary>
		/// Initializes a new instance of this special Value class.
		/// </summary>
		public NullValue()
			: base(impwc.jzrrp, new byte[0])
		{
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode and length.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			// Checks the requested type against jzrrp before the base clears the stored bytes.
			kpdfr.jrjjg(impwc.jzrrp, p0, p1);
			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return "NULL";
		}
	}
}
