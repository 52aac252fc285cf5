namespace Rebex.Asn1
{
	/// <summary>
	/// Tag checks for objects of the collection layer, done by the decoder of Asn1Internal.
	/// </summary>
	internal static class Asn1Decoder
	{
		/// <summary>
		/// Accepts an element whose tag and form match the expected tag, as
		/// Asn1Internal.Asn1Decoder.CheckTag does.
		/// </summary>
		/// <exception cref="System.Security.Cryptography.CryptographicException">The tag does not match.</exception>
		public static void SaveChild(Asn1Element expected, Asn1Element tag, bool constructed)
		{
			global::Asn1Internal.Asn1Decoder.CheckTag(expected.Tag, tag.Tag, constructed);
		}
	}
}
