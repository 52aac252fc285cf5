using System;
using System.Text;

namespace galnovex
{
	/// <summary>
	/// A password held as characters, turned into bytes only in the encoding a caller asks for.
	/// </summary>
	internal sealed class teexy
	{
		private readonly char[] characters;

		public teexy(string password)
		{
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}
			characters = password.ToCharArray();
		}

		/// <summary>
		/// Encodes the password into a new byte array.
		/// </summary>
		public byte[] wkohp(Encoding encoding)
		{
			if (encoding == null)
			{
				throw new ArgumentNullException("encoding");
			}
			return encoding.GetBytes(characters);
		}
	}
}
