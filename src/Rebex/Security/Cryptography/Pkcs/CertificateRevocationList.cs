/*
 * A signed certificate revocation list (RFC 5280, 5.1): the to-be-signed list, the signature
 * algorithm and the signature. The to-be-signed list is kept as its exact encoding, the bytes
 * the signature covers, and gpggb checks that it decodes as a list body.
 */
using System.Security.Cryptography;
using galnovex;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents a certificate revocation list.
	/// </summary>
	public class CertificateRevocationList : owhmv
	{
		private hpylg tbsCertList;

		private AlgorithmIdentifier signatureAlgorithm;

		private hpylg signature;

		internal CertificateRevocationList()
		{
		}

		/// <summary>
		/// Decodes the kept to-be-signed list; a malformed one throws CryptographicException.
		/// </summary>
		internal void gpggb()
		{
			kpdfr.euagg(new CertificateRevocationListInfo(), tbsCertList.qkwyu);
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					tbsCertList = new hpylg();
					return tbsCertList;
				case 1:
					signatureAlgorithm = new AlgorithmIdentifier();
					return signatureAlgorithm;
				case 2:
					signature = new hpylg();
					return signature;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (tbsCertList == null || signatureAlgorithm == null || signature == null)
				throw new CryptographicException("Invalid certificate revocation list.");
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.mbjqr(new owhmv[] { tbsCertList, signatureAlgorithm, signature });
		}
	}
}
