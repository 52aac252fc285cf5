namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// Tag checks for <see cref="ICryptoCollectionItem"/> objects.
	/// </summary>
	internal static class Asn1Helper
	{
		/// <summary>
		/// Accepts an element whose tag and form match the expected tag, as
		/// Asn1Internal.Asn1Decoder.CheckTag does. Choice accepts every tag, because the
		/// alternative of a CHOICE is picked from the tag value by the caller.
		/// </summary>
		/// <exception cref="System.Security.Cryptography.CryptographicException">The tag does not match.</exception>
		public static void CheckExpectedTag(Asn1Tag expected, Asn1Tag tag, bool constructed)
		{
			if (expected == Asn1Tag.Choice)
				return;

			global::Asn1Internal.Asn1Decoder.CheckTag((Rebex.Internal.Asn1Tag)(int)expected, (Rebex.Internal.Asn1Tag)(int)tag, constructed);
		}
	}
}
