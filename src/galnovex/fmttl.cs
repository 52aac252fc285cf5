/*
 * Symmetric cipher contract with two byte-array properties, an int and the legal KeySizes. It has
 * four ICryptoTransform factories, two of which take rgbKey and rgbIV, plus two void methods.
 */
using System.Security.Cryptography;

namespace galnovex
{
	internal interface fmttl
	{
		byte[] zbpzw { get; set; }

		byte[] yibch { get; set; }

		int blirp { get; set; }

		KeySizes[] nosim { get; }

		ICryptoTransform ztrau();

		ICryptoTransform fvygy(byte[] rgbKey, byte[] rgbIV);

		ICryptoTransform uawcn();

		ICryptoTransform qsdpc(byte[] rgbKey, byte[] rgbIV);

		void ekruq();

		void hcfsf();
	}
}
