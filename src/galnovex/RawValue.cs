/*
 * Shared base for value types kept as one byte array. A value is either built complete from an
 * array or received in three steps. mukxj clears the buffer, izzcn appends each arriving chunk and
 * grows the buffer when needed, and bcyuv trims it to the bytes actually received. The count of
 * valid bytes is tracked separately from the buffer's capacity. Sending writes the type tag and
 * the array to a gqxtn writer.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// This class implements common features of value classes stored as raw bytes.
	/// </summary>
	internal abstract class RawValue : qxqqt
	{
		private byte[] data;
		/// <summary>
		/// Number of valid bytes in data. While data is being received this can be smaller than
		/// data.Length.
		/// </summary>
		private int length;

		/// <summary>
		/// Initializes a new instance of the <see cref="RawValue"/> class.
		/// </summary>
		protected RawValue()
			: base(default(galnovex.impwc))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RawValue"/> class.
		/// </summary>
		/// <param name="type">Type of the value.</param>
		/// <param name="data">The data.</param>
		protected RawValue(impwc type, byte[] data)
			: base(type)
		{
			this.data = data;
			this.length = data.Length;
		}

		/// <summary>
		/// Gets the raw data.
		/// </summary>
		/// <value>The raw data.</value>
		public byte[] ptqmn
		{
			get
			{
				return this.data;
			}
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode and length.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			// Dropping the old array makes the next izzcn allocate a new buffer exactly the size
			// of its chunk.
			this.data = null;
			this.length = 0;
			base.mukxj(p0, p1, p2);
		}

		/// <summary>
		/// Called when some data are arrived.
		/// </summary>
		/// <param name="p0">The data buffer.</param>
		/// <param name="p1">The begining of the available data.</param>
		/// <param name="p2">The count of available bytes.</param>
		public override void izzcn(byte[] p0, int p1, int p2)
		{
			// first call => initialize data
			if (this.data == null)
			{
				this.data = new byte[p2];
			}
			else
			{ // next calls => grows

				// Example: a full 3000-byte buffer receives 500 more bytes, so len is 3500. The
				// doubled size of 6000 wins, and because it exceeds 4095 it is rounded to (6000 /
				// 4096 + 1) * 4096 = 8192.
				int len = this.length + p2;
				if (this.data.Length < len)
				{
					// resize buffer
					len = System.Math.Max(this.data.Length * 2, len);
					// Any size above 4095 becomes the next multiple of 4096 above len, so a len of
					// exactly 4096 also becomes 8192.
					if (len > 4095)
					{
						len = (len / 4096 + 1) * 4096;
					}
					byte[] newData = new byte[len];
					this.data.CopyTo(newData, 0);
					this.data = newData;
				}
			}

			// copy new data
			System.Array.Copy(p0, p1, this.data, this.length, p2);
			// Advancing the count places the next chunk right after these bytes.
			this.length += p2;
		}

		/// <summary>
		/// Called when receiving data is finished, to convert them to an appropriate format.
		/// </summary>
		public override void bcyuv()
		{
			// If no chunk was received, ptqmn becomes an empty array, so it is not null after
			// bcyuv.
			if (this.data == null)
			{
				this.data = new byte[0];
				return;
			}

			// trim fat at the end
			if (this.data.Length != this.length)
			{
				var temp = new byte[this.length];
				System.Array.Copy(this.data, 0, temp, 0, this.length);
				this.data = temp;
			}
		}

		/// <summary>
		/// Returns the number of bytes that will be sent.
		/// </summary>
		public override int vgotl
		{
			get
			{
				// Returns the valid byte count, not data.Length, so spare capacity in the buffer
				// is not counted.
				return this.length;
			}
		}

		/// <summary>
		/// Sends the data to the specified data writer. This data type sends its raw
		/// bytes without additional encoding.
		/// </summary>
		/// <param name="p0">The data writer</param>
		public override void bbgut(gqxtn p0)
		{
			// just send the data
			p0.twlgp(this.zovkl, this.data);
		}

		/// <summary>
		/// Gets the encoded bytes of the value.
		/// </summary>
		/// <returns>The encoded bytes of the value.</returns>
		public byte[] zqglx()
		{
			// Delegates to gqxtn.gelyr, passing this value.
			return gqxtn.gelyr(this);
		}
	}
}
