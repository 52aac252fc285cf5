/*
 * Tests ObjectIdentifier conversion between dotted text and DER. The constructor parses the text,
 * Encode and ToArray give the same DER bytes, and ObjectIdentifier.Parse reads them back to the
 * same Value. Malformed text or bytes must raise FormatException.
 */
using System;
using Rebex.Security.Cryptography;
using Xunit;

namespace Security.Tests
{
	public class ObjectIdentifierTests
	{
		[Fact]
		public void ParsedFromTextEncodesAndDecodesBack()
		{
			var oid = new ObjectIdentifier("1.2.840.113549.1.1.11");

			byte[] der = oid.Encode();
			Assert.Equal(new byte[] { 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x0B }, der);
			Assert.Equal(der, oid.ToArray());

			ObjectIdentifier back = ObjectIdentifier.Parse(der);
			Assert.Equal(oid.Value, back.Value);
			Assert.NotEqual("1.2.840.113549.1.1.12", back.Value);
		}

		[Fact]
		public void LargeArcsAndTheThirdRootRoundTrip()
		{
			// Covers root 2 with a second arc above 39, a multi-byte arc, the shortest two-arc
			// form, and an arc too large for 64 bits; each one must survive encode then parse
			// unchanged.
			foreach (string text in new[] { "2.999.3", "1.3.6.1.4.1.311.21.20", "0.0", "2.25.329800735698586629295641978511506172918" })
			{
				Assert.Equal(text, ObjectIdentifier.Parse(new ObjectIdentifier(text).Encode()).Value);
			}
		}

		/// <summary>
		/// Rejected cases are a lone arc, an empty arc, a root above 2, a second arc of 40 under
		/// root 1, a non-digit, a sign, a leading zero and a trailing dot.
		/// </summary>
		[Theory]
		[InlineData("1")]
		[InlineData("1..2")]
		[InlineData("3.1")]
		[InlineData("1.40")]
		[InlineData("1.2.a")]
		[InlineData("1.2.-3")]
		[InlineData("1.02")]
		[InlineData("1.2.")]
		public void MalformedTextIsRefused(string text)
		{
			Assert.Throws<FormatException>(() => new ObjectIdentifier(text));
		}

		[Theory]
		[InlineData(new byte[] { 0x06, 0x02, 0x2A, 0x86 })]
		[InlineData(new byte[] { 0x06, 0x00 })]
		[InlineData(new byte[] { 0x06, 0x03, 0x2A, 0x80, 0x01 })]
		[InlineData(new byte[] { 0x04, 0x01, 0x2A })]
		[InlineData(new byte[] { 0x06, 0x05, 0x2A })]
		public void MalformedEncodingIsRefused(byte[] der)
		{
			Assert.Throws<FormatException>(() => ObjectIdentifier.Parse(der));
		}

		[Fact]
		public void EmptyTextIsTheEmptyIdentifierButNullIsRefusedByConversion()
		{
			// The constructor turns a null string into an empty Value, while the implicit
			// conversion from string throws ArgumentNullException.
			Assert.Equal("", new ObjectIdentifier((string)null).Value);
			Assert.Throws<ArgumentNullException>(() => { ObjectIdentifier oid = (string)null; });
		}
	}
}
