/*
 * Value type that keeps raw bytes like any RawValue and also holds a decoded string. When built
 * from a string, it encodes the string with the given encoding and keeps the string as it is. When
 * received through mukxj, izzcn and bcyuv, mukxj picks the encoding from the requested type and
 * bcyuv decodes the bytes once, after they are complete. Types with no mapped encoding keep only
 * bytes, so Text stays null and ToString returns an empty string.
 */
using System;
using System.Text;

namespace galnovex
{
	/// <summary>
	/// String data type - an array of 8-bit bytes, converted to text
	/// using an encoding that depends on the data type.
	/// </summary>
	internal class StringValue : RawValue
	{
		/// <summary>
		/// Set by the string constructor or chosen in mukxj. A null value means the type has no
		/// text form, and bcyuv then skips decoding.
		/// </summary>
		private System.Text.Encoding encoding;
		private string text;

		/// <summary>
		/// Initializes a new instance of the <see cref="StringValue"/> class with
		/// specific data type and a data object.
		/// Data length is initialized by the length of the data object.
		/// </summary>
		/// <param name="type">The data type.</param>
		/// <param name="data">The data.</param>
		public StringValue(galnovex.impwc type, byte[] data)
			: base(type, data)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringValue"/> class with specified string.
		/// </summary>
		/// <param name="type">The data type.</param>
		/// <param name="encoding">The encoding to use for string-to-bytes conversion.</param>
		/// <param name="s">The string.</param>
		public StringValue(galnovex.impwc type, System.Text.Encoding encoding, string s)
			: base(type, encoding.GetBytes(s))
		{
			this.encoding = encoding;
			text = s;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringValue" /> class for creating blank instance
		/// for receiving data.
		/// </summary>
		public StringValue()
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
			// The expected type passed to the shared check is zuhkj, while the switch below
			// accepts several different types.
			kpdfr.jrjjg(impwc.zuhkj, p0, p1);

			// set encoding for textual strings
			switch (p0)
			{
				// dclia and ldaqj both decode as ASCII, chikw as big-endian UTF-16, oqzwq as UTF-8
				// and tbryl as ISO-8859-1.
				case galnovex.impwc.dclia:
				case galnovex.impwc.ldaqj:
					encoding = Rebex.EncodingTools.ASCII;
					break;
				case galnovex.impwc.chikw:
					encoding = System.Text.Encoding.BigEndianUnicode;
					break;
				case galnovex.impwc.oqzwq:
					encoding = System.Text.Encoding.UTF8;
					break;
				case galnovex.impwc.tbryl:
					encoding = Rebex.EncodingTools.GetEncoding("iso-8859-1");
					break;
				default:
					// Any other type clears an encoding left over from an earlier use, so bcyuv
					// cannot decode with it.
					encoding = null;
					break;
			}

			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Called when receiving data is finished, to convert them to an appropriate format.
		/// </summary>
		public override void bcyuv()
		{
			// The base call runs first so that ptqmn is trimmed to the received length. Decoding
			// the untrimmed array would include the unused bytes at the end of the grown buffer.
			base.bcyuv();

			// convert data to string
			if (encoding != null)
			{
				text = encoding.GetString(this.ptqmn, 0, this.ptqmn.Length);
			}
		}

		/// <summary>
		/// Gets the string (only available for textual data types).
		/// </summary>
		/// <value>The string.</value>
		public string Text
		{
			get
			{
				return this.text;
			}
		}

		/// <summary>
		/// Gets the string representation of this instance.
		/// </summary>
		/// <returns>
		/// Current string representing this instance.
		/// </returns>
		public override string ToString()
		{
			// text is null for types without an encoding and for instances built from raw bytes
			// that have not been received, so those return an empty string.
			if (this.text == null)
				return String.Empty;

			return this.text;
		}

		/// <summary>
		/// Loads the string from supplied buffer.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>New instance of <see cref="StringValue"/> class with loaded data.</returns>
		public static StringValue Load(byte[] data)
		{
			StringValue value = new StringValue();
			// data.Length is read at once, so a null buffer fails here. The whole buffer from
			// offset 0 is fed into the blank instance.
			kpdfr.teekj(value, data, 0, data.Length);
			return value;
		}
	}
}
