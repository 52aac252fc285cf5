/*
 * Byte block of type elifm, kept in a cmgly buffer rather than one array. Incoming chunks are
 * appended with Write, so there is no resizing or trimming step. The cmgly constructor and
 * CreateView share a buffer rather than copy it, and GetBuffer exposes the live buffer. mukxj
 * swaps in a new empty buffer, which leaves earlier views on the old one. Reads go through
 * ToArray, WriteTo, ForEachChunk and OpenRead, and sending passes the whole buffer to the writer.
 */
using System;

namespace galnovex
{
	/// <summary>
	/// Block of raw bytes kept in a growable buffer.
	/// </summary>
	internal class BufferedBinaryValue : qxqqt, owhmv
	{
		private cmgly buffer;

		/// <summary>
		/// Initializes a new instance of the <see cref="BufferedBinaryValue"/> class.
		/// </summary>
		public BufferedBinaryValue()
			: this(new byte[0])
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BufferedBinaryValue"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public BufferedBinaryValue(byte[] data)
			: base(galnovex.impwc.elifm)
		{
			// A null array is rejected. The parameterless constructor passes an empty array, which
			// gives an empty buffer.
			if (data == null)
			{
				throw new System.ArgumentNullException("data");
			}

			buffer = new cmgly();
			buffer.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BufferedBinaryValue"/> class.
		/// </summary>
		/// <param name="list">The buffer.</param>
		public BufferedBinaryValue(cmgly list)
			: base(galnovex.impwc.elifm)
		{
			// Keeps the given buffer itself, so this value and every other holder of that buffer
			// see the same bytes.
			buffer = list;
		}

		/// <summary>
		/// Reinitializes the instance using supplied mode and length.
		/// </summary>
		/// <param name="p0">Data type.</param>
		/// <param name="p1">If set to <c>true</c> the method is called as a part of Flush().</param>
		/// <param name="p2">Length of the data.</param>
		public override void mukxj(galnovex.impwc p0, bool p1, int p2)
		{
			kpdfr.jrjjg(galnovex.impwc.elifm, p0, p1);
			// A new buffer is used rather than clearing the old one, so views made earlier by
			// CreateView keep the bytes they had.
			buffer = new cmgly();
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
			// Appends at the end of the buffer. No separate byte count is kept, because vgotl
			// reads the buffer's length.
			buffer.Write(p0, p1, p2);
		}

		/// <summary>
		/// Called when receiving data is finished, to convert them to an appropriate format.
		/// </summary>
		public override void bcyuv()
		{
			// do nothing
		}

		/// <summary>
		/// Returns the number of bytes that will be sent.
		/// </summary>
		public override int vgotl
		{
			get
			{
				// The buffer's Length is cast to int to give the byte count that will be sent.
				return (int)buffer.Length;
			}
		}

		/// <summary>
		/// Sends the data to the specified data writer. This data type sends its raw
		/// bytes without additional encoding.
		/// </summary>
		/// <param name="p0">The data writer</param>
		public override void bbgut(gqxtn p0)
		{
			// Passes the buffer object itself to yxcoy, not a copy of its bytes as an array.
			p0.yxcoy(zovkl, buffer);
		}

		/// <summary>
		/// Gets the raw bytes contained by the value.
		/// </summary>
		/// <returns>The raw bytes contained by the value.</returns>
		public byte[] ToArray()
		{
			return buffer.nwung();
		}

		/// <summary>
		/// Writes the data to the stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public void WriteTo(System.IO.Stream stream)
		{
			buffer.lfrzt(stream);
		}

		internal BufferedBinaryValue CreateView()
		{
			// The new instance holds the same buffer object, so data written through either one
			// shows in both.
			return new BufferedBinaryValue(buffer);
		}

		internal void ForEachChunk(System.Action<byte[], int> action)
		{
			buffer.bvbrc(action);
		}

		internal idlow<byte> GetBuffer()
		{
			// Returns the live buffer, not a copy, typed as idlow<byte>.
			return buffer;
		}

		internal System.IO.Stream OpenRead()
		{
			// An empty buffer gives a new, read-only, empty MemoryStream. Otherwise hcyrt is asked
			// for the range from 0 to the buffer's length.
			if (buffer.Length == 0)
				return new System.IO.MemoryStream(new byte[0], false);

			return buffer.hcyrt(0, buffer.Length);
		}

		public void AppendText(apcku format, string text)
		{
			buffer.cvdiy(format, text);
		}

		/// <summary>
		/// Creates new instance of the value from the text.
		/// </summary>
		/// <param name="format">The text format.</param>
		/// <param name="text">The text.</param>
		/// <returns>New instance of the value.</returns>
		public static BufferedBinaryValue FromText(apcku format, string text)
		{
			// The buffer is built from the text by cmgly.cnjhx and then wrapped without being
			// copied.
			return new BufferedBinaryValue(cmgly.cnjhx(format, text));
		}
	}
}
