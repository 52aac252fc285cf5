/*
 * A memory stream that carries a text encoding.
 */
namespace galnovex {
	internal class xizjd : System.IO.MemoryStream {
		private System.Text.Encoding encoding;

		public xizjd(System.Text.Encoding enc) {
			encoding = enc;
		}

		public System.Text.Encoding skgrt { get { return encoding; } set { encoding = value; } }
	}
}
