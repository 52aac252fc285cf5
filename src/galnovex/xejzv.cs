/*
 * Decodes Base64 text written into it and writes the resulting bytes to an inner stream; it cannot
 * be read or sought. Write keeps only alphabet characters in a 1024-character buffer and decodes
 * the buffer each time it fills. fchyg decodes the padded remainder, then closes or flushes the
 * inner stream.
 */
using System;
using System.IO;

namespace galnovex
{
	internal class xejzv : uklkd
	{
		private readonly Stream innerStream;

		private readonly bool closeInnerStream;

		private readonly Func<FormatException, Exception> errorFactory;

		/// <summary>
		/// 1024 is a multiple of four, so a full buffer decodes without padding into 768 bytes.
		/// </summary>
		private readonly char[] chars = new char[1024];
		private int charCount;

		/// <summary>
		/// Does nothing, because padding a partial group here would end the Base64 data before
		/// later writes arrive.
		/// </summary>
		public override void Flush()
		{
		}

		public xejzv(Stream inner, bool closeInner, Func<FormatException, Exception> onError)
		{
			if (inner == null)
			{
				throw new ArgumentNullException(@"inner");
			}
			innerStream = inner;
			closeInnerStream = closeInner;
			errorFactory = onError;
		}

		public override bool CanRead
		{
			get
			{
				return false;
			}
		}

		public override bool CanSeek
		{
			get
			{
				return false;
			}
		}

		public override bool CanWrite
		{
			get
			{
				return true;
			}
		}

		public override long Length
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public override long Position
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long v)
		{
			throw new NotSupportedException();
		}

		protected override void fchyg()
		{
			FlushChars();
			if (closeInnerStream)
			{
				innerStream.Close();
			}
			else
			{
				innerStream.Flush();
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				byte b = buffer[offset];
				offset++;
				count--;
				// Padding '=' and every byte outside the Base64 alphabet are dropped, so line
				// breaks and existing padding never reach the decoder.
				if (!IsWhitespace(b) && b != 61 && IsBase64Char(b))
				{
					chars[charCount] = (char)b;
					charCount++;
					if (charCount >= chars.Length)
					{
						FlushChars();
					}
				}
			}
		}

		private void FlushChars()
		{
			if (charCount == 0)
			{
				return;
			}
			// Pads the tail to a multiple of four: 6 characters get '=='; 7 get '='; 5, with one
			// character left over, first gets a filler 'M' and then '==' to reach 8.
			int num = 4 - charCount % 4;
			if (num < 4)
			{
				if (num == 3)
				{
					chars[charCount] = 'M';
					charCount++;
					num = 2;
				}
				for (int i = 0; i < num; i++)
				{
					chars[charCount + i] = '=';
				}
				charCount += num;
			}
			byte[] array;
			try
			{
				array = Convert.FromBase64CharArray(chars, 0, charCount);
			}
			catch (FormatException ex)
			{
				// A decoding failure goes to the error factory when one was given, and the
				// factory's result is thrown instead.
				throw ((errorFactory != null) ? errorFactory(ex) : ex);
			}
			innerStream.Write(array, 0, array.Length);
			charCount = 0;
		}

		private static bool IsWhitespace(byte value)
		{
			if ((uint)(value - 9) <= 1u || value == 13 || (uint)(value - 32) <= 1u)
			{
				return true;
			}
			return false;
		}

		private static bool IsBase64Char(byte value)
		{
			if (value == 43 || value == 47)
			{
				return true;
			}
			if (value >= 97 && value <= 122)
			{
				return true;
			}
			if (value >= 65 && value <= 90)
			{
				return true;
			}
			if (value >= 48 && value <= 57)
			{
				return true;
			}
			return false;
		}
	}
}
