/*
 * Gathers ASN.1 object identifiers in dotted form for algorithms, curves and attributes, so that
 * parsing and encoding code can compare against fixed strings.
 */
namespace galnovex
{
	internal static class coysx
	{
		/// <summary>
		/// Legacy content ciphers: triple DES in CBC mode, single DES in CBC mode, RC2 in CBC mode,
		/// and RC4.
		/// </summary>
		public const string ebgxx = "1.2.840.113549.3.7";

		public const string ajtsv = "1.3.14.3.2.7";

		public const string wehhu = "1.2.840.113549.3.2";

		public const string vbtqx = "1.2.840.113549.3.4";

		/// <summary>
		/// DSA keys, and DSA signatures over SHA-1.
		/// </summary>
		public const string whkdi = "1.2.840.10040.4.1";

		public const string qgvrw = "1.2.840.10040.4.3";

		/// <summary>
		/// The digests MD4, MD5 and SHA-1, then HMAC with SHA-1, SHA-224, SHA-256, SHA-384 and
		/// SHA-512.
		/// </summary>
		public const string arvoo = "1.2.840.113549.2.4";

		public const string bercf = "1.2.840.113549.2.5";

		public const string hgxdl = "1.3.14.3.2.26";

		public const string fysbl = "1.2.840.113549.2.7";

		public const string hdfqd = "1.2.840.113549.2.8";

		public const string wzxws = "1.2.840.113549.2.9";

		public const string cgcve = "1.2.840.113549.2.10";

		public const string bragp = "1.2.840.113549.2.11";

		/// <summary>
		/// SHA-2 digests, listed in the order SHA-224, SHA-256, SHA-384, SHA-512.
		/// </summary>
		public const string fjvzd = "2.16.840.1.101.3.4.2.4";

		public const string ylied = "2.16.840.1.101.3.4.2.1";

		public const string bajjf = "2.16.840.1.101.3.4.2.2";

		public const string ybnri = "2.16.840.1.101.3.4.2.3";

		public const string yplnf = "1.3.6.1.4.1.51682.42.1";

		public const string qvvxa = "1.3.6.1.4.1.51682.84.1";

		public const string hkasn = "1.3.6.1.4.1.51682.84.2";

		/// <summary>
		/// RSA keys, then RSA signatures with MD2, MD4, MD5 and SHA-1, then RSASSA-PSS, RSAES-OAEP,
		/// and RSA with SHA-256, SHA-384, SHA-512 and SHA-224.
		/// </summary>
		public const string eltsm = "1.2.840.113549.1.1.1";

		public const string zalai = "1.2.840.113549.1.1.2";

		public const string uwvny = "1.2.840.113549.1.1.3";

		public const string zcajv = "1.2.840.113549.1.1.4";

		public const string hrcni = "1.2.840.113549.1.1.5";

		public const string caity = "1.2.840.113549.1.1.10";

		public const string mzzuu = "1.2.840.113549.1.1.7";

		public const string ugxfh = "1.2.840.113549.1.1.11";

		public const string bizfq = "1.2.840.113549.1.1.12";

		public const string ilihz = "1.2.840.113549.1.1.13";

		public const string pwjlb = "1.2.840.113549.1.1.14";

		public const string xjhsg = "1.3.6.1.4.1.11591.15.1";

		/// <summary>
		/// X25519 key agreement and Ed25519 signatures.
		/// </summary>
		public const string rtfyf = "1.3.101.110";

		public const string xnvif = "1.3.101.112";

		/// <summary>
		/// ECDSA signatures with SHA-1 through SHA-512, followed by the generic elliptic-curve
		/// public key identifier.
		/// </summary>
		public const string dosih = "1.2.840.10045.4.1";

		public const string srxju = "1.2.840.10045.4.3.1";

		public const string dqrsf = "1.2.840.10045.4.3.2";

		public const string lpvym = "1.2.840.10045.4.3.3";

		public const string mavjg = "1.2.840.10045.4.3.4";

		public const string kvwgr = "1.2.840.10045.2.1";

		/// <summary>
		/// AES-128, AES-192 and AES-256 in CBC mode, then the same three key sizes in GCM mode.
		/// </summary>
		public const string qnufl = "2.16.840.1.101.3.4.1.2";

		public const string qlasi = "2.16.840.1.101.3.4.1.22";

		public const string isgjn = "2.16.840.1.101.3.4.1.42";

		public const string uvepo = "2.16.840.1.101.3.4.1.6";

		public const string zgejw = "2.16.840.1.101.3.4.1.26";

		public const string trbml = "2.16.840.1.101.3.4.1.46";

		/// <summary>
		/// ChaCha20-Poly1305 authenticated encryption.
		/// </summary>
		public const string qefyo = "1.2.840.113549.1.9.16.3.18";

		public const string vzpvm = "1.3.6.1.4.1.25258.3.3";

		public const string qxdgy = "1.3.6.1.4.1.25258.3.2.5";

		public const string udura = "1.3.6.1.4.1.25258.3.102";

		public const string fxftq = "1.3.6.1.4.1.3029.1.1.1";

		public const string roiqa = "1.3.6.1.4.1.3029.1.1.2";

		public const string ajtab = "1.3.6.1.4.1.3029.1.1.3";

		public const string bsvge = "1.3.6.1.4.1.3029.1.1.4";

		/// <summary>
		/// Named curves P-256, P-384, P-521, brainpoolP256r1, brainpoolP384r1, brainpoolP512r1 and
		/// secp256k1. wiyyn, lbocp and opuco repeat the first three values, so either name matches
		/// the same curve.
		/// </summary>
		public const string bcgas = "1.2.840.10045.3.1.7";

		public const string kdizv = "1.3.132.0.34";

		public const string vyxiz = "1.3.132.0.35";

		public const string jipli = "1.3.36.3.3.2.8.1.1.7";

		public const string hzxin = "1.3.36.3.3.2.8.1.1.11";

		public const string oiege = "1.3.36.3.3.2.8.1.1.13";

		public const string stkys = "1.3.132.0.10";

		public const string wiyyn = "1.2.840.10045.3.1.7";

		public const string lbocp = "1.3.132.0.34";

		public const string opuco = "1.3.132.0.35";

		/// <summary>
		/// MGF1, and the pSpecified label source used in OAEP parameters.
		/// </summary>
		public const string owzpy = "1.2.840.113549.1.1.8";

		public const string xjrbq = "1.2.840.113549.1.1.9";

		/// <summary>
		/// The CMS content-type attribute, and the time-stamp token content type.
		/// </summary>
		public const string qltzc = "1.2.840.113549.1.9.3";

		public const string adjky = "1.2.840.113549.1.9.16.1.4";

		/// <summary>
		/// PKCS #5 password-based encryption: MD5 with DES, MD5 with RC2, SHA-1 with DES, and SHA-1
		/// with RC2.
		/// </summary>
		public const string glpii = "1.2.840.113549.1.5.3";

		public const string bgvuq = "1.2.840.113549.1.5.6";

		public const string engbg = "1.2.840.113549.1.5.10";

		public const string hjdwz = "1.2.840.113549.1.5.11";

		/// <summary>
		/// PKCS #12 schemes using SHA-1 with 128-bit RC4, 40-bit RC4, 128-bit RC2, 40-bit RC2,
		/// three-key triple DES and two-key triple DES.
		/// </summary>
		public const string kzfsu = "1.2.840.113549.1.12.1.1";

		public const string fzwdy = "1.2.840.113549.1.12.1.2";

		public const string gosmq = "1.2.840.113549.1.12.1.5";

		public const string rgjgv = "1.2.840.113549.1.12.1.6";

		public const string chghv = "1.2.840.113549.1.12.1.3";

		public const string utmzd = "1.2.840.113549.1.12.1.4";

		/// <summary>
		/// The extended key usage certificate extension.
		/// </summary>
		public const string jizst = "2.5.29.37";
	}
}
