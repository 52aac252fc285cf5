/*
 * Base of the SSH messages. dexln writes a message to be sent; messages that are only received
 * do not override it. The static helpers write the SSH field types (RFC 4251, section 5): a byte,
 * a 32-bit big-endian number, a string in the writer's encoding and a blob, all but raw blobs
 * preceded by their length.
 */
namespace galnovex
{
	internal class hcwdz
	{
		public virtual void dexln(xizjd writer)
		{
			throw new System.NotSupportedException();
		}

		public static void mkujh(xizjd writer, byte value)
		{
			writer.WriteByte(value);
		}

		public static void qfctk(xizjd writer, uint value)
		{
			writer.WriteByte((byte)(value >> 24));
			writer.WriteByte((byte)(value >> 16));
			writer.WriteByte((byte)(value >> 8));
			writer.WriteByte((byte)value);
		}

		public static void xcqch(xizjd writer, string value)
		{
			byte[] bytes = writer.skgrt.GetBytes(value);
			bkawx(writer, bytes, false);
		}

		/// <summary>
		/// Writes a blob; with raw set, the bytes go without their length (a KEXINIT cookie).
		/// </summary>
		public static void bkawx(xizjd writer, byte[] value, bool raw)
		{
			tmzdh(writer, value, 0, value.Length, raw);
		}

		public static void tmzdh(xizjd writer, byte[] value, int offset, int count, bool raw)
		{
			if (!raw)
			{
				qfctk(writer, (uint)count);
			}
			writer.Write(value, offset, count);
		}

		/// <summary>
		/// Writes a request's reply fields each by its type: a uint as a number, a string, a byte
		/// array as a blob, a bool as one byte. Null writes nothing.
		/// </summary>
		public static void hreyp(xizjd writer, object[] values)
		{
			if (values == null)
			{
				return;
			}
			foreach (object value in values)
			{
				if (value is uint)
				{
					qfctk(writer, (uint)value);
				}
				else if (value is string)
				{
					xcqch(writer, (string)value);
				}
				else if (value is byte[])
				{
					bkawx(writer, (byte[])value, false);
				}
				else if (value is bool)
				{
					mkujh(writer, (bool)value ? (byte)1 : (byte)0);
				}
				else
				{
					throw new System.NotSupportedException();
				}
			}
		}
	}
}
