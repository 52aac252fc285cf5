namespace galnovex
{
	/// <summary>
	/// ASN.1 universal type, valued by its universal tag number (X.680, 8.4). The constructed
	/// bit is passed separately. zuhkj and pwzve are not tags: they stand for "any string type"
	/// and "any type" where a reader accepts more than one tag, and lie above the tag range.
	/// </summary>
	internal enum impwc
	{
		/// <summary>BOOLEAN (1).</summary>
		ljhmh = 1,

		/// <summary>INTEGER (2).</summary>
		xdjgr = 2,

		/// <summary>OCTET STRING (4).</summary>
		elifm = 4,

		/// <summary>NULL (5).</summary>
		jzrrp = 5,

		/// <summary>ENUMERATED (10), a single-byte value.</summary>
		wqsau = 10,

		/// <summary>UTF8String (12).</summary>
		oqzwq = 12,

		/// <summary>SEQUENCE and SEQUENCE OF (16).</summary>
		nrdnv = 16,

		/// <summary>SET and SET OF (17).</summary>
		dpgtd = 17,

		/// <summary>PrintableString (19).</summary>
		dclia = 19,

		/// <summary>TeletexString (T61String, 20), read as ISO-8859-1.</summary>
		tbryl = 20,

		/// <summary>IA5String (22).</summary>
		ldaqj = 22,

		/// <summary>UTCTime (23).</summary>
		lionq = 23,

		/// <summary>GeneralizedTime (24).</summary>
		svppu = 24,

		/// <summary>BMPString (30), big-endian UTF-16.</summary>
		chikw = 30,

		/// <summary>Any of the string types.</summary>
		zuhkj = 256,

		/// <summary>Any type (an untagged CHOICE).</summary>
		pwzve = 257,
	}
}
