using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace galnovex
{
	/// <summary>
	/// DER encoder for owhmv nodes. Every element is written whole, as tag, definite length and
	/// contents; a constructed element collects its children in a buffer first so that its length
	/// is known before the contents are written. xpntr and nliuj bracket a nested level, and exwly
	/// writes what has been collected to the output stream.
	/// </summary>
	internal class gqxtn
	{
		private readonly Stream output;
		private readonly Stack<MemoryStream> levels = new Stack<MemoryStream>();
		private MemoryStream current;

		/// <summary>
		/// Creates an encoder that writes to the given stream when exwly is called.
		/// </summary>
		public gqxtn(Stream output)
		{
			if (output == null)
				throw new ArgumentNullException("output");
			this.output = output;
			this.current = new MemoryStream();
		}

		/// <summary>
		/// Encodes a node into a new byte array.
		/// </summary>
		public static byte[] gelyr(owhmv value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			using (MemoryStream memStream = new MemoryStream())
			{
				gqxtn encoder = new gqxtn(memStream);
				encoder.nwrei(value);
				encoder.exwly();
				return memStream.ToArray();
			}
		}

		/// <summary>
		/// Opens a nested level; what is written until the matching nliuj goes to it.
		/// </summary>
		public void xpntr()
		{
			levels.Push(current);
			current = new MemoryStream();
		}

		/// <summary>
		/// Closes the level opened by xpntr and appends its bytes to the enclosing level.
		/// </summary>
		public void nliuj()
		{
			if (levels.Count == 0)
				throw new InvalidOperationException("No level is open.");

			MemoryStream inner = current;
			current = levels.Pop();
			inner.WriteTo(current);
		}

		/// <summary>
		/// Writes all collected bytes to the output stream.
		/// </summary>
		public void exwly()
		{
			if (levels.Count != 0)
				throw new InvalidOperationException("A level is still open.");

			current.WriteTo(output);
			current.SetLength(0);
			output.Flush();
		}

		/// <summary>
		/// Writes a node as a whole element.
		/// </summary>
		public void nwrei(owhmv value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			value.bbgut(this);
		}

		/// <summary>
		/// Writes a SEQUENCE of the given nodes; null entries stand for absent optional elements
		/// and are left out.
		/// </summary>
		public void mbjqr(owhmv[] values)
		{
			if (values == null)
				throw new ArgumentNullException("values");
			WriteConstructed(0x20 | (int)impwc.nrdnv, values);
		}

		/// <summary>
		/// Writes a constructed element of the given universal type (SEQUENCE or SET) holding the
		/// owhmv nodes of the list. The elements of a SET OF are sorted by their encodings (X.690, 11.6).
		/// </summary>
		public void nmlrk(impwc type, ArrayList values)
		{
			if (values == null)
				throw new ArgumentNullException("values");

			owhmv[] nodes = new owhmv[values.Count];
			for (int i = 0; i < nodes.Length; i++)
				nodes[i] = (owhmv)values[i];

			if (type == impwc.dpgtd)
			{
				List<byte[]> encoded = new List<byte[]>();
				foreach (owhmv node in nodes)
				{
					if (node != null)
						encoded.Add(Encode(node));
				}
				encoded.Sort(CompareEncodings);

				MemoryStream contents = new MemoryStream();
				foreach (byte[] e in encoded)
					contents.Write(e, 0, e.Length);

				WriteElement(0x20 | (int)impwc.dpgtd, contents.ToArray());
				return;
			}

			WriteConstructed(0x20 | TagNumber(type), nodes);
		}

		/// <summary>
		/// Writes a node under an explicit context-specific tag: a constructed [number] element
		/// that holds the node's whole encoding.
		/// </summary>
		public void wbdmy(int number, owhmv value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			WriteConstructed(0xA0 | ContextNumber(number), new owhmv[] { value });
		}

		/// <summary>
		/// Writes a node under an implicit context-specific tag: the node's own tag is replaced by
		/// [number], keeping its constructed bit, and its length and contents stay as they are.
		/// </summary>
		public void zjzxi(int number, owhmv value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			byte[] encoded = Encode(value);
			if (encoded.Length < 2 || (encoded[0] & 0x1F) == 0x1F)
				throw new InvalidOperationException("Unsupported element encoding.");

			int constructed = encoded[0] & 0x20;
			current.WriteByte((byte)(0x80 | constructed | ContextNumber(number)));
			current.Write(encoded, 1, encoded.Length - 1);
		}

		/// <summary>
		/// Writes an element that is already encoded (tag, length and contents) as it is.
		/// </summary>
		public void WriteEncoded(byte[] encoded)
		{
			if (encoded == null)
				throw new ArgumentNullException("encoded");
			current.Write(encoded, 0, encoded.Length);
		}

		/// <summary>
		/// Writes a primitive element of the given universal type with the given contents.
		/// </summary>
		public void twlgp(impwc type, byte[] contents)
		{
			if (contents == null)
				throw new ArgumentNullException("contents");
			WriteElement(TagNumber(type), contents);
		}

		private static int TagNumber(impwc type)
		{
			int number = (int)type;
			if (number <= 0 || number >= 0x1F)
				throw new ArgumentOutOfRangeException("type");
			return number;
		}

		private static int ContextNumber(int number)
		{
			if (number < 0 || number >= 0x1F)
				throw new ArgumentOutOfRangeException("number");
			return number;
		}

		private static byte[] Encode(owhmv value)
		{
			gqxtn inner = new gqxtn(Stream.Null);
			value.bbgut(inner);
			if (inner.levels.Count != 0)
				throw new InvalidOperationException("A level is still open.");
			return inner.current.ToArray();
		}

		private void WriteConstructed(int tag, owhmv[] values)
		{
			MemoryStream contents = new MemoryStream();
			foreach (owhmv value in values)
			{
				if (value == null)
					continue;
				byte[] e = Encode(value);
				contents.Write(e, 0, e.Length);
			}
			WriteElement(tag, contents.ToArray());
		}

		private void WriteElement(int tag, byte[] contents)
		{
			current.WriteByte((byte)tag);
			WriteLength(current, contents.Length);
			current.Write(contents, 0, contents.Length);
		}

		private static void WriteLength(Stream stream, int length)
		{
			if (length < 0x80)
			{
				stream.WriteByte((byte)length);
				return;
			}

			int count = 0;
			for (int l = length; l != 0; l >>= 8)
				count++;

			stream.WriteByte((byte)(0x80 | count));
			for (int i = count - 1; i >= 0; i--)
				stream.WriteByte((byte)(length >> (8 * i)));
		}

		private static int CompareEncodings(byte[] a, byte[] b)
		{
			int n = Math.Min(a.Length, b.Length);
			for (int i = 0; i < n; i++)
			{
				if (a[i] != b[i])
					return a[i] - b[i];
			}
			return a.Length - b.Length;
		}
	}
}
