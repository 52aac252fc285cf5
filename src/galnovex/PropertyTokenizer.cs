/*
 * Parses header values into groups separated by commas, each group a list of name and value pairs
 * separated by semicolons. ParseProperties drives a private tokenizer over the text, alternately
 * reading a key and its value and then acting on the delimiter that stopped the read; the
 * tokenizer's forward-only position is the only shared state. Parse and TryParse only choose
 * whether commas end values.
 */
using System;
using System.Collections.Generic;

namespace galnovex
{
	/// <summary>
	///  Property tokenizer (used in HTTP header parsing).
	/// </summary>
	internal class PropertyTokenizer
	{
		private const char EndOfText = '\uFFFF'; /* End of text */

		private static readonly char[] SemicolonDelimiters = {';'};
		private static readonly char[] ValueDelimiters = {';', ','};
		private static readonly char[] KeyDelimiters = {'=', ';', ','};

		public static readonly System.Func<int, string, bool> AlwaysTrue = (position, key) => true;
		public static readonly System.Func<int, string, bool> AlwaysFalse = (position, key) => false;
		private readonly string text;
		private readonly bool keepQuotes;
		private readonly bool throwOnUnfinishedQuote;

		private int position;

		private PropertyTokenizer(string text, bool keepQuotes, bool throwOnUnfinishedQuote)
		{
			this.text = text;
			this.keepQuotes = keepQuotes;
			this.throwOnUnfinishedQuote = throwOnUnfinishedQuote;
		}

		public static IList<NameValueList> Parse(string value, bool splitOnComma = true, bool keepQuotes = false, bool throwOnUnfinishedQuote = false)
		{
			bool exception;
			return ParseProperties(value, splitOnComma ? AlwaysTrue : AlwaysFalse, keepQuotes, throwOnUnfinishedQuote, out exception);
		}

		/// <summary>
		/// Parse a HTTP header field that contains values with parameters.
		/// </summary>
		/// <param name="value">Header field value to parse.</param>
		/// <param name="content">Parsed name-value collection.</param>
		/// <param name="splitOnComma">True for values to end at a comma as well as at a semicolon.</param>
		/// <param name="keepQuotes">True to keep the enclosing quotes of quoted strings.</param>
		/// <param name="throwOnUnfinishedQuote">True to throw an exception when a quoted string is not finished.</param>
		/// <returns>True when the parsing was successfull.</returns>
		public static bool TryParse(string value, out IList<NameValueList> content, bool splitOnComma = true, bool keepQuotes = false, bool throwOnUnfinishedQuote = false)
		{
			bool exception;
			content = ParseProperties(value, splitOnComma ? AlwaysTrue : AlwaysFalse, keepQuotes, throwOnUnfinishedQuote, out exception);
			// Success only reflects the error flag; an empty value returns true with content set
			// to null.
			return !exception;
		}

		public static IList<NameValueList> ParseProperties(string text,
			Func<int, string, bool> splitOnComma,
			bool keepQuotes,
			bool throwOnUnfinishedQuote,
			out bool error)
		{
			error = false;

			if (text.Length == 0)
				return null;

			List<NameValueList> content = new List<NameValueList>();
			NameValueList options = new NameValueList();

			int pos = 0;
			string key = null, value = null;

			var properties = new PropertyTokenizer(text, keepQuotes, throwOnUnfinishedQuote);

			while (properties.CurrentChar != EndOfText)
			{
				// Read the next key and value.
				if (key == null)
				{
					key = properties.ReadToken(KeyDelimiters);

					// ReadToken gives null only for an unfinished quote, and that ends parsing.
					if (key == null)
					{
						// Invalid
						error = true;
						break;
					}

					key = key.Trim();
					value = null;
				}
				else
				{
					// A value is read only after '=' was consumed; the predicate decides whether a
					// comma may end it. With AlwaysFalse, "a=x,y" keeps "x,y" as one value, though
					// keys still stop at commas.
					value = splitOnComma.Invoke(pos, key)
						? properties.ReadToken(ValueDelimiters)
						: properties.ReadToken(SemicolonDelimiters);

					if (value == null)
					{
						error = true;
						break;
					}
				}

				// Handles the character that stopped the read. Tracing "text/html; charset=utf-8,
				// gzip": ';' stores (text/html, null) and raises pos to 1; '=' after charset sets
				// value to empty so the next pass reads utf-8; ',' stores (charset, utf-8), closes
				// the group and resets pos; gzip reaches end of text and is added after the loop,
				// giving two groups.
				while (true)
				{
					char currentChar = properties.CurrentChar;

					switch (currentChar)
					{
						case ',':
							properties.ReadChar();
							options.Add(new KeyValuePair<string, string>(key, value));
							content.Add(options);
							options = new NameValueList();
							key = null;
							pos = 0;
							break;
						case ';':
							properties.ReadChar();
							options.Add(new KeyValuePair<string, string>(key, value));
							key = null;
							pos++;
							break;
						case '=':
							// A first '=' marks that a value follows; the empty string tells "a="
							// apart from a bare "a", whose value stays null.
							if (value == null)
							{
								properties.ReadChar(); // Consume '='
								value = string.Empty;
								break;
							}

							// A second '=' can only follow a quoted value, as in a="b"=c; the text
							// up to the next separator is skipped and the switch runs again on
							// that separator.
							error = true;
							properties.ReadToken(ValueDelimiters);
							continue;
						case '\uFFFF':
							break;
						default:
							error = true;
							properties.ReadToken(ValueDelimiters);
							continue;
					}

					break;
				}
			}

			if (properties.CurrentChar == EndOfText)
			{
				// The last key has no closing separator, so it is stored here.
				if (key != null)
					options.Add(new KeyValuePair<string, string>(key, value));
			}

			if (options.Count > 0)
				content.Add(options);

			return content;
		}

		/// <summary>
		/// Returns the character at the current position.
		/// </summary>
		public char CurrentChar
		{
			get
			{
				if (position >= text.Length)
					return EndOfText;

				return text[position];
			}
		}

		// Read the next character and update the index.

		public char ReadChar()
		{
			if (position < text.Length)
				return text[position++];

			return EndOfText;
		}

		// Skip until a non-whitespace.

		public void SkipWhitespace()
		{
			while (position < text.Length)
			{
				if (!IsWhitespace(text[position]))
					break;

				position++;
			}
		}

		// Checks if a char is a whitespace or a control char.

		private bool IsWhitespace(char c)
		{
			// This includes control chars.
			return c <= ' ' || c == '\x7F';
		}

		// Tokenize property name or value.

		public string ReadToken(char[] delimiters)
		{
			// Skip spaces.
			SkipWhitespace();

			int initialChar;
			if ((initialChar = CurrentChar) == '"') // Quoted
			{
				// Fetch quoted content.
				string result = ReadQuoted();

				// Skip spaces.
				SkipWhitespace();

				// Return value.
				return result;
			}
			if (initialChar == EndOfText) /* End of text */
				return string.Empty;

			// Unquoted tokens keep inner spaces; TrimEnd with an empty array strips trailing
			// whitespace, so " a b ;" gives "a b".
			return ReadUntil(delimiters).TrimEnd(System.Array.Empty<char>()); // Plain
		}

		// Read quoted content.

		public string ReadQuoted()
		{
			if (CurrentChar != '"')
				throw new System.InvalidOperationException("Not a quoted string.");

			// Skip first quote.
			int start = (!keepQuotes)
				? ++position
				: position++;

			while (position < text.Length)
			{
				// Keep the slash and the next character.
				if (text[position] == '\\')
				{
					// A backslash skips the following character, so an escaped quote does not end
					// the string; the escape is not removed from the result.
					position += 2;
				}
				else
				{
					// Return the text if this is the end quote.
					if (text[position] == '"')
					{
						// The length stops before the closing quote without keepQuotes and
						// includes it with keepQuotes; either way position ends just past the
						// quote.
						return text.Substring(start,
							((!keepQuotes)
								? position++
								: ++position) - start);
					}

					position++;
				}
			}

			if (throwOnUnfinishedQuote)
				throw new System.InvalidOperationException("Quoted string not finished.");

			return null;
		}

		public string ReadUntil(char[] delimiters)
		{
			if (position > text.Length)
				return string.Empty;

			// Read up to the first delimiter.
			int start = position;

			while (position < text.Length)
			{
				// Reads up to the first delimiter without consuming it, or to the end of the text
				// when none is found.
				if (Array.IndexOf(delimiters, text[position]) < 0)
					position++;
				else
					return text.Substring(start, position - start);
			}

			return text.Substring(start);
		}
	}
}
