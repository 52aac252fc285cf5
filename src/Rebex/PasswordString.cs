/*
 * Holds a password as either a string or a byte array, never both, and converts to the other form
 * on demand with the given encoding, or UTF-8 when the encoding is null.
 */
using System.Text;

namespace Rebex {
	internal struct PasswordString {
		private readonly string text;
		private readonly byte[] bytes;

		public bool IsNull { get { return this.text == null && this.bytes == null; } }
		/// <summary>
		/// Text decides when present; otherwise a null or zero-length array is empty, so a value
		/// holding neither is both null and empty.
		/// </summary>
		public bool IsEmpty { get { return this.text != null ? this.text.Length == 0 : this.bytes == null || this.bytes.Length == 0; } }
		public string Text { get { return this.text; } }
		public byte[] Bytes { get { return this.bytes; } }

		public PasswordString(string text) {
			this.text = text;
			this.bytes = null;
		}

		public PasswordString(byte[] bytes) {
			this.text = null;
			this.bytes = bytes;
		}

		internal byte[] GetBytes(Encoding encoding) {
			// Stored bytes are returned as is, so the encoding is then ignored.
			if (this.bytes != null) return this.bytes;
			if (this.text == null) return new byte[0];
			return (encoding ?? EncodingTools.UTF8).GetBytes(this.text);
		}

		internal string GetText(Encoding encoding) {
			if (this.text != null) return this.text;
			if (this.bytes == null) return string.Empty;
			return (encoding ?? EncodingTools.UTF8).GetString(this.bytes);
		}

		public override string ToString() {
			return this.GetText(null);
		}
	}
}
