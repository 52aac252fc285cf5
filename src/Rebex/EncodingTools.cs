using System.Text;

namespace Rebex
{
	/// <summary>
	/// Gives the text encodings the library uses, including code-page encodings such as
	/// windows-1252 that .NET provides only through its code-pages provider.
	/// </summary>
	internal static class EncodingTools
	{
		private static readonly object providerLock = new object();
		private static bool providerRegistered;
		private static readonly Encoding utf8 = new UTF8Encoding(false);

		/// <summary>
		/// The ASCII encoding.
		/// </summary>
		public static Encoding ASCII
		{
			get { return Encoding.ASCII; }
		}

		/// <summary>
		/// The UTF-8 encoding, without a byte order mark.
		/// </summary>
		public static Encoding UTF8
		{
			get { return utf8; }
		}

		/// <summary>
		/// The encoding of the given name (such as "iso-8859-1" or "windows-1252").
		/// </summary>
		public static Encoding GetEncoding(string name)
		{
			lock (providerLock)
			{
				if (!providerRegistered)
				{
					Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
					providerRegistered = true;
				}
			}
			return Encoding.GetEncoding(name);
		}
	}
}
