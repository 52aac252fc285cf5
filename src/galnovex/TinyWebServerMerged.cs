/*
 * Turns binary X.500 distinguished names into readable text, models CRL distribution points that
 * are built and written through the owhmv callbacks, checks a certificate's common names against a
 * host name, and accumulates validation status. During decoding, a parent's tbfyx creates a child
 * object for each tag and returns it, and mukxj checks the element type and, in smdrs, picks the
 * variant. smdrs then forwards every later callback to the variant it picked, so mukxj must come
 * before the others. ValidationResult keeps a set of status bits and a validity flag, and gckfm
 * can only add to the first and narrow the second. ztdpg finds double-quoted spans in text while
 * skipping quotes that are escaped or doubled.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
    /// <summary>
    /// Exception thrown by ztdpg when a quoted span in the text has no closing quote.
    /// </summary>
    internal class oizzo : Exception
    {
		public oizzo(string message) : base(message)
        {
        }

		public oizzo(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A quoted span of text; start and end hold the indexes of the opening and closing quote
    /// characters themselves.
    /// </summary>
    internal class ztdpg
    {
		private int start;

		private int end;

		/// <summary>
		/// Returns null when no opening quote is left. When an opening quote has no match,
		/// FindQuote returns -1, which is not greater than start, so oizzo is thrown instead.
		/// </summary>
		public static ztdpg tqrun(string text, int startIndex)
		{
			int first = FindQuote(text, startIndex);
			if (first < 0)
			{
				return null;
			}
			ztdpg result = new ztdpg();
			result.start = first;
			result.end = FindQuote(text, first + 1);
			if (result.end > result.start)
			{
				return result;
			}
			throw new oizzo("Provided data string is not in correct format, unclosed string quotes found.");
		}

		/// <summary>
		/// Returns the index of the next quote that counts as a delimiter, or -1. Example: in a""b"
		/// searched from 0, the pair at 1 and 2 is skipped as doubled and 4 is returned.
		/// </summary>
		private static int FindQuote(string text, int startIndex)
		{
			if (startIndex >= text.Length)
			{
				return -1;
			}
			int index = startIndex;
			do
			{
				index = text.IndexOf('"', index);
				// A quote at index 0 has nothing before it to escape it, and a quote in the last
				// position has nothing after it to double it, so both are taken as delimiters
				// unless escaped.
				if (index < 0 || index == 0 || (index == text.Length - 1 && !IsEscaped(text, index)) || (!IsDoubled(text, index) && !IsEscaped(text, index)))
				{
					return index;
				}
				// An escaped quote is skipped by one position, and a doubled pair is skipped by
				// two, so both of its quotes count as literal text.
				if (IsEscaped(text, index))
				{
					index++;
				}
				else
				{
					if (!IsDoubled(text, index))
					{
						throw new oizzo("This is ");
					}
					index += 2;
				}
			}
			while (index < text.Length);
            return -1;
		}

		private static bool IsEscaped(string text, int index)
		{
			int previous = index - 1;
			return previous >= 0 && text[previous] == '\\';
		}

		private static bool IsDoubled(string text, int index)
		{
			int next = index + 1;
			return next < text.Length && text[next] == '"';
		}

		/// <summary>
		/// Inclusive on both ends, so the quote characters themselves count as inside the span.
		/// </summary>
		public bool izuae(int position)
		{
            return this.start <= position && !(position > this.end);
		}

		public bool hbfbb(int position)
		{
			return this.end < position;
		}

		/// <summary>
		/// Searches from just past this span's closing quote, so spans never overlap.
		/// </summary>
		public ztdpg nepde(string text)
		{
			return tqrun(text, this.end + 1);
		}
    }

    internal class mvqsu
    {
        //
        // Formats an X500 distinguished name in binary format as a string.
        //
		public static string itaur(byte[] data)
		{
			// Null or empty input yields an empty string and is not parsed.
			if (data == null || data.Length == 0)
			{
				return string.Empty;
			}
			ikguw names = new ikguw();
			kpdfr.euagg(names, data);
			StringBuilder builder = new StringBuilder();
			bool first = true;
			// Relative names are written last first, the usual string order for distinguished
			// names, and separated by ", ".
			for (int index = names.Count - 1; index >= 0; index--)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}
				builder.Append(FormatRelativeName(names[index]));
			}
			return builder.ToString();
		}

		private static string FormatRelativeName(dbqly relativeName)
		{
			// An empty relative name makes the whole name invalid, so hlsoq is thrown rather than
			// writing an empty component.
			if (relativeName.Count == 0)
			{
				throw new hlsoq("Distinguished name in binary format is not correct. Missing 'Attribute Type and Value' part in Relative Distinguished Name.");
			}
			// Several attributes in one relative name are joined as in CN=a + OU=b.
			string separator = " + ";
			StringBuilder builder = new StringBuilder();
			bool first = true;
			for (int index = 0; index < relativeName.Count; index++)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(separator);
				}
				builder.Append(FormatAttribute(relativeName[index]));
			}
			return builder.ToString();
		}

		private static string FormatAttribute(oaxbe attribute)
		{
			StringBuilder builder = new StringBuilder();
			iqone attributeType = iqone.eyktk(attribute.rpqcn.Value);
			builder.Append(attributeType.iwufe);
			builder.Append("=");
			// When the type has only a dotted OID form, the value is written as raw hex rather
			// than decoded as text.
			if (attributeType.iwufe.IndexOf("OID.", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				AppendHex(attribute, builder);
			}
			else
			{
				// A null text means the value could not be turned into a string, so the hex form
				// is used as a fallback.
				string value = ivqii.drfut(attribute.pmrxg).mzwim;
				if (value == null)
				{
					AppendHex(attribute, builder);
				}
				else
				{
					builder.Append(QuoteIfNeeded(value));
				}
			}
			return builder.ToString();
		}

		private static void AppendHex(oaxbe attribute, StringBuilder builder)
		{
			builder.Append('#');
			// BitConverter gives uppercase hex split by dashes; removing the dashes turns bytes
			// 0x0C,0x02 into #0C02.
			builder.Append(BitConverter.ToString(attribute.pmrxg).Replace("-", ""));
		}

		/// <summary>
		/// Wraps the whole value in double quotes when it holds a double quote, comma or backslash,
		/// and returns the characters themselves unchanged. For example, Acme, Inc becomes "Acme,
		/// Inc".
		/// </summary>
		private static string QuoteIfNeeded(string value)
		{
			bool canQuote = true;
			bool needsQuotes = false;
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c != '"')
				{
					if (c != ',')
					{
						if (c != '\\')
						{
							continue;
						}
					}
				}
				needsQuotes |= canQuote;
			}
			if (needsQuotes)
			{
				return "\"" + value + "\"";
			}
			return value;
		}
    }

    /// <summary>
    /// Exception thrown when a binary distinguished name is malformed.
    /// </summary>
    internal class hlsoq : Exception
    {
		public hlsoq(string message) : base(message)
        {
        }

		public hlsoq(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace Rebex.Security.Certificates
{
    /// <summary>
    /// Represents a collection of CRL distribution points embedded in an X509 digital certificate.
    /// </summary>
    public class CrlDistributionPointCollection : CryptographicCollection<CrlDistributionPoint>, galnovex.owhmv
    {
		public CrlDistributionPointCollection() : base(galnovex.impwc.nrdnv)
		{
		}

		/// <summary>
		/// Each child element gets a new empty point that is added to the collection first and then
		/// returned, so the caller fills that point in place.
		/// </summary>
		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int tag)
		{
			CrlDistributionPoint crlDistributionPoint = new CrlDistributionPoint();
			this.somri.Add(crlDistributionPoint);
			return crlDistributionPoint;
		}

		void galnovex.owhmv.bcyuv()
		{
		}
    }

    /// <summary>
    /// Represents a CRL (Certificate Revocation List) distribution point embedded in an X509 digital certificate.
    /// </summary>
    public class CrlDistributionPoint : galnovex.owhmv
    {
		/// <summary>
		/// The point's name. It stays null for points created through the internal constructor
		/// until decoding sets it.
		/// </summary>
		private galnovex.smdrs distributionPointName;

		private galnovex.hpylg reasons;

		private galnovex.hpylg crlIssuer;

		/// <summary>
        /// Gets the first Url in the collection of URLs where this certificate's CRL is distributed, or <c>null</c> if there is no such entry.
		/// </summary>
        /// <returns>The first CRL source URL, or <c>null</c>.</returns>
		public string Url
		{
			get
			{
				if (this.distributionPointName == null)
				{
					return null;
				}
				return this.distributionPointName.cuvuf;
			}
		}

		/// <summary>
        /// Gets the collection of URLs where this certificate's CRL is distributed.
		/// </summary>
        /// <returns>The collection of distribution URLs, or <c>null</c> if there are no such distribution URLs.</returns>
		public string[] GetUrls()
		{
			if (this.distributionPointName != null)
			{
				return this.distributionPointName.tnqag();
			}
			return null;
		}

		/// <summary>
		/// First distinguished name in the full name, or null when the name or its list is missing.
		/// </summary>
		internal DistinguishedName yegsj
		{
			get
			{
				if (this.distributionPointName == null)
				{
					return null;
				}
				return this.distributionPointName.wqryo;
			}
		}

        internal CrlDistributionPoint()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Rebex.Security.Certificates.CrlDistributionPoint"/> class
        /// with the specified CRL source URL.
        /// </summary>
        /// <param name="url">CRL source URL.</param>
        /// <exception cref="ArgumentNullException">"url" is null.</exception>
		public CrlDistributionPoint(string url) : this(url, null)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Rebex.Security.Certificates.CrlDistributionPoint"/> class
        /// with the specified CRL source URL and the specified additional URLs.
        /// </summary>
        /// <remarks>
        /// <para>The class constructor creates a collection of URLs and adds the URLs passed
        /// to the constructor into it.
        /// Use the <see cref="Rebex.Security.Certificates.CrlDistributionPoint.GetUrls"/> method
        /// to get all the URLs in the collection.</para>
        /// </remarks>
        /// <param name="url">Primary CRL source URL.</param>
        /// <param name="additionalUrls">Additional alternative CRL source URLs.</param>
        /// <exception cref="ArgumentNullException">"url" is null.</exception>
        public CrlDistributionPoint(string url, params string[] additionalUrls)
		{
			// Setting cuvuf replaces any earlier name with a full name that holds only this URL.
			this.distributionPointName = new galnovex.smdrs();
			this.distributionPointName.cuvuf = url;
			// The single-URL constructor passes null here, and then only the primary URL is
			// stored.
			if (additionalUrls == null)
			{
				return;
			}
			foreach (string additionalUrl in additionalUrls)
			{
				this.distributionPointName.svbws(additionalUrl);
			}
		}

		void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int tag)
		{
			// The element type must match impwc.nrdnv; kpdfr.jrjjg is given the expected and
			// actual types along with the constructed flag.
			galnovex.kpdfr.jrjjg(galnovex.impwc.nrdnv, type, constructed);
		}

		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int tag)
		{
			// Tags 65536, 65537 and 65538 are paired with wrapper numbers 0, 1 and 2. These are
			// the three optional fields of a distribution point, and each gets a fresh object that
			// replaces any earlier one.
			switch (tag)
			{
				case 65536:
					this.distributionPointName = new galnovex.smdrs();
					return new galnovex.vcwtl(this.distributionPointName, 0);
				case 65537:
					this.reasons = new galnovex.hpylg();
					return new galnovex.vcwtl(this.reasons, 1);
				case 65538:
					this.crlIssuer = new galnovex.hpylg();
					return new galnovex.vcwtl(this.crlIssuer, 2);
			}
			// Any other tag returns null, and no field is changed.
			return null;
		}

		void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void galnovex.owhmv.bcyuv()
		{
		}

		/// <summary>
		/// Only the name is written, under wrapper number 0, so reasons and crlIssuer are not part
		/// of the output.
		/// </summary>
		void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
		{
			writer.mbjqr(new galnovex.owhmv[]
			{
				new galnovex.vcwtl(this.distributionPointName, 0)
			});
		}
    }
}

namespace galnovex
{
    /// <summary>
    /// A distribution point name that holds either a full name list or a relative name; current
    /// points to whichever one is being decoded.
    /// </summary>
    internal class smdrs : owhmv
    {
		private tunzb fullName;

		private hpylg relativeName;

		/// <summary>
		/// Set only by mukxj. The other callbacks dereference it, so they need mukxj to have run
		/// first.
		/// </summary>
		private owhmv current;

		public string cuvuf
		{
			// Returns only the first entry of kind ndtpd.dzrib, and null when the list has no such
			// entries.
			get
			{
				if (this.fullName == null)
				{
					return null;
				}
				string[] array = this.fullName.pgqap(ndtpd.dzrib);
				if (array.Length == 0)
				{
					return null;
				}
				return array[0];
			}
			set
			{
				this.relativeName = null;
				this.fullName = new tunzb();
				this.fullName.trzfr(value, ndtpd.dzrib);
			}
		}

		/// <summary>
		/// Clears any relative name, because only one of the two forms is written, and adds the URL
		/// to the existing full name list, creating the list if needed.
		/// </summary>
		public void svbws(string url)
		{
			this.relativeName = null;
			if (this.fullName == null)
			{
				this.fullName = new tunzb();
			}
			this.fullName.trzfr(url, ndtpd.dzrib);
		}

		public string[] tnqag()
		{
			if (this.fullName != null)
			{
				return this.fullName.pgqap(ndtpd.dzrib);
			}
			return null;
		}

		internal DistinguishedName wqryo
		{
			get
			{
				if (this.fullName == null)
				{
					return null;
				}
				DistinguishedName[] array = this.fullName.pvizl();
				if (array.Length == 0)
				{
					return null;
				}
				return array[0];
			}
		}

		/// <summary>
		/// Tag 65536 selects the full name and 65537 the relative name. The chosen object then
		/// receives its own type code, nrdnv or dpgtd, and any other tag throws.
		/// </summary>
		void owhmv.mukxj(impwc type, bool constructed, int tag)
		{
			kpdfr.jrjjg(impwc.pwzve, type, constructed);
			impwc typeOfCode;
			switch (tag)
			{
				case 65536:
					this.current = (this.fullName = new tunzb());
					typeOfCode = impwc.nrdnv;
					break;
				case 65537:
					this.current = (this.relativeName = new hpylg());
					typeOfCode = impwc.dpgtd;
					break;
				default:
					throw new Exception();
			}
			this.current.mukxj(typeOfCode, constructed, tag);
		}

        owhmv owhmv.tbfyx(impwc type, bool constructed, int tag)
		{
			return this.current.tbfyx(type, constructed, tag);
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			this.current.izzcn(buffer, offset, count);
		}

		void owhmv.bcyuv()
		{
			this.current.bcyuv();
		}

		/// <summary>
		/// The full name wins when both are set; otherwise the relative name is written under
		/// wrapper number 1.
		/// </summary>
		void owhmv.bbgut(gqxtn writer)
		{
			if (this.fullName != null)
			{
				writer.zjzxi(0, this.fullName);
				return;
			}
			writer.zjzxi(1, this.relativeName);
		}
	}
}

namespace Rebex.Security.Certificates
{
    /// <summary>
    /// Represents a result of the X509 certificate validation.
    /// </summary>
    /// <seealso cref="Rebex.Security.Certificates.Certificate.Validate(Rebex.Security.Certificates.ValidationOptions,string)" />
    [Serializable]
    public class ValidationResult
    {
		/// <summary>
		/// Bit set of ValidationStatus flags; zero means that no problem was recorded.
		/// </summary>
		private long status;

		private bool valid;

		private int nativeErrorCode;

        /// <summary>
        /// Gets result status of the certificate validation.
        /// </summary>
        public ValidationStatus Status
		{
			get
			{
				return (ValidationStatus)this.status;
			}
		}

        /// <summary>
        /// Gets a value that indicates whether the validation was successful.
        /// </summary>
        /// <value><c>true</c> if the validation was successful; otherwise <c>false</c>.</value>
        public bool Valid
		{
			get
			{
				return this.valid;
			}
		}

        /// <summary>
        /// Gets the native error code of the validation process.
        /// </summary>
        /// <remarks>
        /// <para>Do not rely on the errror code being Windows native error code. It does not have to be and
        /// it is recommended to use <see cref="Rebex.Security.Certificates.ValidationResult.Status"/> to determine
        /// which validation problem occured instead.</para>
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("ErrorCode property has been deprecated and will be removed. Use NativeErrorCode instead.", true)]
        public int ErrorCode
		{
			get
			{
				return 0;
			}
		}

        /// <summary>
        /// Gets native error code of the validation process.
        /// </summary>
        /// <remarks>
        /// <para>Do not rely on the errror code being Windows native error code. It does not have to be and
        /// it is recommended to use <see cref="Rebex.Security.Certificates.ValidationResult.Status"/> to determine
        /// which validation problem occured instead.</para>
        /// </remarks>
        public int NativeErrorCode
		{
			get
			{
				return this.nativeErrorCode;
			}
		}

        internal ValidationResult(bool valid, long status, int nativeErrorCode)
		{
			this.valid = valid;
			this.status = status;
			this.nativeErrorCode = nativeErrorCode;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Rebex.Security.Certificates.ValidationResult"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public ValidationResult(ValidationStatus status) : this(status == 0, (long)status, 0)
		{
		}

		/// <summary>
		/// Merges one more check into the result. Validity can only fall from true to false, and
		/// flags only accumulate; for example, valid with status 0 becomes invalid with status
		/// equal to statusFlags.
		/// </summary>
		internal void gckfm(bool isValid, long statusFlags)
		{
			this.valid &= isValid;
			this.status |= statusFlags;
		}

		internal void xarag(Certificate certificate, string commonName, ValidationOptions options)
		{
			// With IgnoreCnNotMatch set, the name check is skipped entirely.
			if ((options & ValidationOptions.IgnoreCnNotMatch) != 0)
			{
				return;
			}
			if (!ValidationResult.MatchesCommonName(certificate, commonName))
			{
				// Adds the flag used for a name mismatch here and marks the result invalid.
				this.gckfm(false, 137438953472L);
			}
		}

		private static bool MatchesCommonName(Certificate certificate, string commonName)
		{
			// A null host name means that no name check was asked for, so it always passes. This
			// also keeps name non-null in MatchesName, where name.EndsWith would otherwise be
			// called on null.
			if (commonName == null)
			{
				return true;
			}
			// The main common name is tried first, then every name from GetCommonNames; the first
			// match wins.
			if (ValidationResult.MatchesName(certificate.GetCommonName(), commonName))
			{
				return true;
			}
			foreach (string text in certificate.GetCommonNames())
			{
				if (ValidationResult.MatchesName(text, commonName))
				{
					return true;
				}
			}
			return false;
		}

		private static bool MatchesName(string pattern, string name)
		{
			if (pattern == null)
			{
				return false;
			}
			if (pattern.StartsWith("*.", StringComparison.OrdinalIgnoreCase))
			{
				// The pattern "*." alone has nothing after the wildcard, so it matches nothing.
				if (pattern.Length < 3)
				{
					return false;
				}
				string str = pattern.Substring(1);
				if (name.EndsWith(str, StringComparison.OrdinalIgnoreCase))
				{
					string label = name.Substring(0, name.Length - str.Length);
					// The part covered by the wildcard must be non-empty and must have no dot, so
					// a.b.example.com gives a.b and falls through.
					if (label.Length > 0 && label.IndexOf('.') < 0)
					{
						return true;
					}
				}
				// Drops the leading dot so the bare domain, example.com, can still match exactly.
				pattern = str.Substring(1);
			}
			// All comparisons here ignore case and use ordinal rules, so host names compare
			// without culture rules.
			if (string.Compare(pattern, name, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return true;
			}
			return false;
		}
    }
}

namespace galnovex
{
    /// <summary>
    /// Extension methods that expose native and raw data of framework certificates.
    /// </summary>
    internal static class xjvby
    {
        //
        // Summary:
        //     Returns the handle of this certificate.
        //
        [SecuritySafeCritical]
        public static IntPtr pkxhe(this X509Certificate certificate)
		{
			return certificate.Handle;
		}

        //
        // Summary:
        //     Returns the raw encoded distinguished name of the certificate issuer.
        //
        public static byte[] rytgx(this X509Certificate2 certificate)
		{
			// Returns the issuer name in its binary encoded form, the same kind of input that
			// mvqsu.itaur formats.
			return certificate.IssuerName.RawData;
		}
    }
}
