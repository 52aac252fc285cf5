/*
 * Checks an algorithm identifier and, for the supported elliptic-curve cases, keeps its algorithm
 * id, curve OID and element size so that key creation and import can be passed to wzkly. uwvqg is
 * the only way to build one, and each of the three factory methods calls a wzkly static method.
 */
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	/// <summary>
	/// CNG-based factory for elliptic curve key algorithms.
	/// </summary>
	internal class ggimh : pdxpu
	{
		private readonly AsymmetricKeyAlgorithmId algorithmId;
		private readonly string curveId;
		private readonly int elementSize;

		private ggimh(AsymmetricKeyAlgorithmId algorithmId, string curveId, int elementSize)
		{
			this.algorithmId = algorithmId;
			this.curveId = curveId;
			this.elementSize = elementSize;
		}

		/// <summary>
		/// Returns null unless xevry.vjdun is set, parsing succeeds, and the id is 5 or 6; the
		/// unsigned cast rejects smaller ids too: a = 4 gives (uint)(-1), far above 1, while a = 6
		/// gives 1 and passes.
		/// </summary>
		public static pdxpu uwvqg(string idAlgorithm)
		{
			if (!xevry.vjdun) return null;

			// try to parse the algorithm id
			if (!TryParseAlgorithm(idAlgorithm, out var a, out var b, out _, out var c)) return null;

			// supported algorithms
			if ((uint)(a - 5) > 1) return null;
			// Accepts only the three curves that wzkly.jssne maps, so faxgz does not get null for
			// an unknown curve.
			if (b != "1.2.840.10045.3.1.7" && b != "1.3.132.0.34" && b != "1.3.132.0.35") return null;

			// ok
			return new ggimh(a, b, c);
		}

		sippy pdxpu.faxgz()
		{
			var a = wzkly.jssne(algorithmId, curveId);
			return a;
		}

		sippy pdxpu.kstdc(PrivateKeyInfo privateKey)
		{
			var a = wzkly.naeqk(algorithmId, privateKey);
			return a;
		}

		sippy pdxpu.iycja(PublicKeyInfo publicKey)
		{
			var a = wzkly.kghid(algorithmId, elementSize, publicKey);
			return a;
		}

		private static bool TryParseAlgorithm(string idAlgorithm, out AsymmetricKeyAlgorithmId algorithmId,
			 out string curveId, out int keyLength, out int elementSize)
		{
			// uwvqg discards the key length, and the last two outputs are dropped here.
			return zzuds.qqqkt(idAlgorithm, out _, out algorithmId, out curveId, out keyLength,
			 out elementSize, out _, out _);
		}
	}
}
