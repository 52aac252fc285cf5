using System;
using System.Text;
using System.Collections.Generic;
using Rebex;

namespace galnovex {
#region comment
/// <summary>
/// Builds an indented text description of TLS messages.
/// </summary>
#endregion
internal class uphue {
	#region comment
	/// <summary>
	/// Specifies how byte array is written to the text.
	/// </summary>
	#endregion
	public enum ccasy {
		glkqz,
		#region comment
		/// <summary>
		/// Writes only data length in format <c>byte[11]</c>.
		/// </summary>
		#endregion
		kjngs,
		#region comment
		/// <summary>
		/// Writes data as pairs of hexadecimal characters delimited by hyphen (-) character
		/// (for example, <c>29-06-C5-09-18-66-27-D4-26-F7-DD-02</c>).
		/// </summary>
		#endregion
		ggcps,
		#region comment
		/// <summary>
		/// Writes data as Base64 encoded string.
		/// </summary>
		#endregion
		obxai,
		#region comment
		/// <summary>
		/// Writes data as UTF-8 encoded string.
		/// <note type="caution">
		/// Can be used only with data that are valid UTF-8 encoded string.
		/// </note>
		/// </summary>
		#endregion
		tpvmy,
	}
	private static readonly string IndentUnit = new string(' ', 2);
	private const string NullText = "{NULL}";
	private const string EmptyText = "{EMPTY}";
	private const int InitialCapacity = 128;
	private const int IndentSize = 2;
	private readonly System.Text.StringBuilder text;
	private readonly int baseIndentLength;
	private string indent;
	#region comment
	/// <summary>
	/// Initializes a new instance of the <see cref="T:uphue" /> class.
	/// </summary>
	#endregion
	public uphue() : this(1) {
	}
	#region comment
	/// <summary>
	/// Initializes a new instance of the <see cref="uphue"/> class.
	/// </summary>
	/// <param name="initialIndent">The initial indent in 'number of double spaces'.</param>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="initialIndent" /> is less than <c>0</c>.</exception>
	#endregion
	public uphue(int initialIndent) {
		if (initialIndent < 0) {
			// The name passed here is the literal string "initialIdent", not the parameter name.
			throw dbrab.jsxtt("initialIdent", initialIndent, "Argument must not be negative number.");
		}
		this.text = new System.Text.StringBuilder(uphue.InitialCapacity);
		// Each indent level is two spaces, so initialIndent 3 gives a base of 6 spaces.
		this.baseIndentLength = initialIndent * 2;
		this.indent = ((initialIndent == 0) ? string.Empty : new string(' ', this.baseIndentLength));
	}
	#region comment
	/// <summary>
	/// Writes indentation to the data.
	/// </summary>
	#endregion
	public void ilpao() {
		this.text.Append(this.indent);
	}
	#region comment
	/// <summary>
	/// Writes line break (\n) to the data.
	/// </summary>
	#endregion
	public void oiuhm() {
		this.text.Append('\n');
	}
	#region comment
	/// <summary>
	/// Writes specified object to the data.
	/// </summary>
	/// <param name="value">The object to be written.</param>
	#endregion
	public void vncaj(object value) {
		if (value == null) {
			this.text.Append("{NULL}");
			return;
		}
		wngmd.xsjsp(this.text, value);
	}
	#region comment
	/// <summary>
	/// Writes specified object with indentation to the data.
	/// </summary>
	/// <param name="value">The object to be written.</param>	
	#endregion
	public void vjtam(object value) {
		this.ilpao();
		this.vncaj(value);
	}
	#region comment
	/// <summary>
	/// Writes specified object with indentation to the data and follows it by line break.
	/// </summary>
	/// <param name="value">The object to be written.</param>
	#endregion
	public void usmpf(object value) {
		this.vjtam(value);
		this.oiuhm();
	}
	#region comment
	/// <summary>
	/// Writes specified field, equal sign and specified object to the data.
	/// The write is not followed by line break.
	/// </summary>
	/// <param name="name">Name of the field to write.</param>
	/// <param name="value">The object to be written.</param>
	#endregion
	public void xncoh(string name, object value) {
		this.ilpao();
		this.text.Append(name);
		this.text.Append('=');
		wngmd.xsjsp(this.text, (value ?? "{NULL}"));
	}
	#region comment
	/// <summary>
	/// Writes specified field, equal sign and specified object to the data.
	/// The write is followed by line break.
	/// </summary>
	/// <param name="name">Name of the field to write.</param>
	/// <param name="value">The object to be written.</param>
	#endregion
	public void mhdiz(string name, object value) {
		this.xncoh(name, value);
		this.oiuhm();
	}
	#region comment
	/// <summary>
	/// Writes bytes with indetation to the data.
	/// </summary>
	/// <param name="name">Name of the field to write.</param>
	/// <param name="buffer">The buffer to be written.</param>
	/// <param name="mode">Specifies how byte array is written.</param>
	#endregion
	public void wdtjk(string name, twqcv<byte> buffer, uphue.ccasy mode) {
		this.yncpo(name, buffer, mode, true);
	}
	#region comment
	/// <summary>
	/// Writes bytes with optional indetation to the data.
	/// </summary>
	/// <param name="name">Name of the field to write.</param>
	/// <param name="buffer">The buffer to be written.</param>
	/// <param name="mode">Specifies how byte array is written.</param>
	/// <param name="writeIndent"><b>true</b> to write indent; otherwise <b>false</b>.</param>
	#endregion
	public void yncpo(string name, twqcv<byte> buffer, uphue.ccasy mode, bool writeIndent) {
		if (writeIndent) {
			this.ilpao();
		}
		this.text.Append(name);
		this.text.Append('=');
		switch (mode)
		{
		case uphue.ccasy.kjngs:
			this.text.Append("byte[");
			wngmd.xsjsp(this.text, buffer.Length);
			this.text.Append(']');
			return;
		case uphue.ccasy.ggcps:
			// An empty buffer writes the empty marker instead of an empty string in every mode
			// except the length-only one.
			this.text.Append(buffer.uvgli ? "{EMPTY}" : System.BitConverter.ToString(buffer.yqnzg, buffer.yuhze, buffer.Length));
			return;
		case uphue.ccasy.obxai:
			this.text.Append(buffer.uvgli ? "{EMPTY}" : System.Convert.ToBase64String(buffer.yqnzg, buffer.yuhze, buffer.Length));
			return;
		case uphue.ccasy.tpvmy:
			// Decoding does not check the bytes, so the data must already be valid UTF-8.
			this.text.Append(buffer.uvgli ? "{EMPTY}" : System.Text.Encoding.UTF8.GetString(buffer.yqnzg, buffer.yuhze, buffer.Length));
			return;
		default:
			// glkqz has no branch and lands here together with any undefined value.
			throw new System.ArgumentException("mode");
		}
	}
	#region comment
	/// <summary>
	/// Writes bytes followed by line break to the data.
	/// </summary>
	/// <param name="name">Name of the field to write.</param>
	/// <param name="buffer">The buffer to be written.</param>
	/// <param name="mode">Specifies how byte array is written.</param>
	#endregion
	public void rjtid(string name, twqcv<byte> buffer, uphue.ccasy mode) {
		this.czivo(name, buffer, mode, true);
	}
	#region comment
	/// <summary>
	/// Writes bytes followed by line break to the data with optional indentation.
	/// </summary>
	/// <param name="name">Name of the field to write.</param>
	/// <param name="buffer">The buffer to be written.</param>
	/// <param name="mode">Specifies how byte array is written.</param>
	/// <param name="writeIndent"><b>true</b> to write indent; otherwise <b>false</b>.</param>
	#endregion
	public void czivo(string name, twqcv<byte> buffer, uphue.ccasy mode, bool writeIndent) {
		this.yncpo(name, buffer, mode, writeIndent);
		this.oiuhm();
	}
	#region comment
	/// <summary>
	/// Writes array <c>name=&lt;v1, v2, v3&gt;</c> returned by <b>toString</b> methods.
	/// </summary>
	#endregion
	public void dacqb<T>(string name, System.Collections.Generic.IEnumerable<T> items) {
		// Items are converted with ToString, so a null item throws.
		this.oqgyi<T>(name, items, item => item.ToString());
	}
	#region comment
	/// <summary>
	/// Writes array <c>name=&lt;v1, v2, v3&gt;</c> with object-to-string conversion delegate.
	/// </summary>
	#endregion
	public void oqgyi<T>(string name, System.Collections.Generic.IEnumerable<T> items, System.Func<T, string> convert) {
		this.ilpao();
		this.text.Append(name);
		this.text.Append("=<");
		bool flag = true;
		foreach (T t in items)
		{
			if (flag)
			{
				flag = false;
			}
			else
			{
				this.text.Append(", ");
			}
			this.text.Append(convert.Invoke(t));
		}
		this.text.Append(">\n");
	}
	#region comment
	/// <summary>
	/// Writes object <c>name=&lt;...</c> with delegate to write internals of the object.
	/// </summary>
	#endregion
	public void dgwhi<T>(string name, System.Collections.Generic.IEnumerable<T> items, System.Action<T> writeItem) {
		this.ilpao();
		this.text.Append(name);
		this.text.Append('=');
		// Probes with a separate enumerator, so the sequence is enumerated twice and must give the
		// same items both times.
		if (!items.GetEnumerator().MoveNext()) {
			this.text.Append("{EMPTY}");
			this.text.Append('\n');
			return;
		}
		this.text.Append("<\n");
		// Items are one level deeper than the field name; writeItem is expected to close whatever
		// it opens.
		this.ksojv();
		foreach (T item in items) {
			this.ilpao();
			writeItem.Invoke(item);
		}
		this.sqjru();
		this.ilpao();
		this.text.Append(">\n");
	}
	#region comment
	/// <summary>
	/// Writes object <c>...</c> without header.
	/// </summary>
	#endregion
	public void pjajl(string header) {
		this.text.Append(header);
		this.text.Append('<');
	}
	#region comment
	/// <summary>
	/// Writes end of object <c>...&gt;</c> without header.
	/// </summary>
	#endregion
	public uphue zvjju() {
		this.text.Append(">\n");
		return this;
	}
	#region comment
	/// <summary>
	/// Writes specified header and increase indentation.
	/// </summary>
	/// <param name="header">The header to be written.</param>
	#endregion
	public void jspzq(string header) {
		this.text.Append(header);
		this.text.Append("<\n");
		this.ksojv();
	}
	#region comment
	/// <summary>
	/// Decreases indentation, writes the closing mark and returns this builder.
	/// </summary>
	/// <returns>This builder.</returns>
	#endregion
	public uphue tkinx() {
		this.sqjru();
		this.ilpao();
		this.text.Append(">\n");
		return this;
	}
	#region comment
	/// <summary>
	/// Increase identation.
	/// </summary>
	#endregion
	public void ksojv() {
		this.indent += uphue.IndentUnit;
	}
	#region comment
	/// <summary>
	/// Decrease identation.
	/// </summary>
	#endregion
	public void sqjru() {
		// Never shrinks below the base indent set in the constructor, so unbalanced closes cannot
		// go negative.
		if (this.indent.Length <= this.baseIndentLength) {
			return;
		}
		this.indent = this.indent.Substring(0, this.indent.Length - 2);
	}
	#region comment
	/// <summary>
	/// Returns the text that is being built.
	/// </summary>
	/// <returns>The text without its final line break.</returns>
	#endregion
	public override string ToString() {
		// Drops only one trailing line break, so the text ends without a final newline.
		if (this.text.Length > 0 && this.text[this.text.Length - 1] == '\n') {
			return this.text.ToString(0, this.text.Length - 1);
		}
		return this.text.ToString();
	}
}
}
