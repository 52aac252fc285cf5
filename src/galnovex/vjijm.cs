using System;
using Rebex;

namespace galnovex {
internal static class vjijm {
	#region comment
	/// <summary>
	/// Reads a three-byte value from the reader.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	#endregion
	public static hmjek  ehduy(this teddo reader) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		// The first byte read becomes the last constructor argument, so the three bytes are passed
		// to hmjek in reverse read order.
		byte first = reader.pdokr();
		byte second = reader.pdokr();
		return new hmjek(reader.pdokr(), second, first);
	}
	#region comment
	/// <summary>
	/// Reads the specified number of bytes.
	/// </summary>
	/// <returns>Read <see cref="T:System.Byte" /> array or empty <see cref="T:System.Byte" /> array if the length parameter is 0.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	#endregion
	public static twqcv<byte>  hxdnq(this teddo reader, int length) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		// Zero length returns the shared empty buffer and does not call lwyaf; any other length,
		// negative included, goes to lwyaf.
		return (length == 0) ? (twqcv<byte>)fvbcx.awzez : reader.lwyaf(length);
	}
	#region comment
	/// <summary>
	/// Reads the specified number of items.
	/// </summary>
	/// <returns>Read item array.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="numberOfElements" /> is less than 0.</exception>
	#endregion
	public static TITem[]  hzxkg<TITem>(this teddo reader, Func<teddo, TITem> readItem, int numberOfElements) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		if (numberOfElements < 0) {
			throw new ArgumentOutOfRangeException("numberOfElements");
		}
		// Zero elements gives an empty array without calling readItem.
		TITem[] items = new TITem[numberOfElements];
		for (int i = 0; i < numberOfElements; i++) {
			items[i] = readItem.Invoke(reader);
		}
		return items;
	}
	#region comment
	/// <summary>
	/// Determines whether the reader is at the end of its data.
	/// </summary>
	/// <returns>Returns <c>true</c> if reader is at the end of its data; otherwise, <c>false</c>.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	#endregion
	public static bool  afyuv(this teddo reader) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		// True when the position aqqzp has reached eyniv, so eyniv is used as the end of the data.
		return reader.aqqzp == reader.eyniv;
	}
	#region comment
	/// <summary>
	/// Reads an ASCII string of the specified length.
	/// </summary>
	/// <returns>Read <see cref="T:System.String" /></returns>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="length" /> is less than 0.</exception>
	#endregion
	public static string  yosid(this teddo reader, int length) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		if (length < 0) {
			throw new ArgumentOutOfRangeException("length");
		}
		// Checked before decoding so a short read never decodes past the data; a zero length
		// passes and yields an empty string.
		if (length > reader.eyniv - reader.aqqzp) {
			throw new yybdb("Not enough data available.");
		}
		twqcv<byte> buffer = reader.wncdr().cfybq();
		// The position is relative to the buffer, so the buffer's own start yuhze is added to get
		// the array index.
		string text = EncodingTools.ASCII.GetString(buffer.yqnzg, buffer.yuhze + reader.aqqzp, length);
		// Advances the reader only after decoding succeeds, so a failed read leaves the position
		// unchanged.
		reader.mbtyp(length);
		return text;
	}
	#region comment
	/// <summary>
	/// Gets the data from the current position to the end.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	#endregion
	public static twqcv<byte>  hjrkq(this teddo reader) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		int position = reader.aqqzp;
		// Does not advance the reader; the returned part starts at the current position.
		return reader.wncdr().xbhle(position);
	}
	#region comment
	/// <summary>
	/// Gets the part of the data at the given offset from the current position.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	#endregion
	public static twqcv<byte>  bdsxi(this teddo reader, int offset, int length) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		// The offset is added to the current position, for example position 10 with offset 4
		// starts at 14; the reader is not moved.
		return reader.wncdr().Slice(reader.aqqzp + offset, length);
	}
	#region comment
	/// <summary>
	/// Gets the part of the data.
	/// </summary>
	/// <returns>Part of the data.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	#endregion
	public static twqcv<byte>  sidfu(this teddo reader, int offset) {
		if (reader == null) {
			throw new ArgumentNullException("reader");
		}
		return reader.wncdr().xbhle(reader.aqqzp + offset);
	}
	#region comment
	/// <summary>
	/// Reads items until the specified number of bytes has been consumed.
	/// </summary>
	/// <param name="reader" >The reader.</param>
	/// <param name="readItem">Reads one item.</param>
	/// <param name="numberOfBytes">The number of bytes to be read.</param>
	/// <returns>Items read.</returns>
	#endregion
	public static twqcv<TItem>  onmbl<TItem>(this teddo reader, Func<teddo, TItem> readItem, int numberOfBytes) {
		int bytesRead = 0;
		bxvus<TItem, pwoes<TItem>> items = dvpkv.vlhbb<TItem>(8);
		// Each item's size is measured from the change in position, so readItem must advance the
		// reader.
		while (bytesRead < numberOfBytes) {
			int start = reader.aqqzp;
			TItem item = readItem.Invoke(reader);
			items.nfvgm(item);
			bytesRead += reader.aqqzp - start;
		}
		// An item that runs past the declared byte count is rejected only after it has been read;
		// zero bytes yields no items.
		if (bytesRead > numberOfBytes) {
			throw new ntqwj("Invalid raw (byte[]) data for extension.");
		}
		return htqxy.bqmgj ? (twqcv<TItem>)items.azwms() : (twqcv<TItem>)items.icbdu();
	}
}
}
