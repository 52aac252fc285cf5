/*
 * One entry of an OCSP response (RFC 6960, 4.2.1): the certificate identifier (CertID, kept as its
 * encoding), its status, thisUpdate, and optional nextUpdate [0] and extensions [1]. The status
 * choices good [0] and revoked [1] share their tags with nextUpdate and the extensions, so tbfyx
 * reads those tags as the status until thisUpdate has been read and as the optional fields after
 * it. bcyuv requires the three mandatory fields, and bbgut writes the fields in the same order.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class gsadi : owhmv
	{
		private hpylg certId;

		private yqinz certStatus;

		private zdiwc thisUpdate;

		private zdiwc nextUpdate;

		private CertificateExtensionCollection extensions;

		internal gsadi()
		{
		}

		/// <summary>
		/// Creates an entry with the given encoded CertID and status, valid from thisUpdate.
		/// </summary>
		internal gsadi(byte[] certId, yqinz certStatus, DateTime thisUpdate)
		{
			if (certStatus == null)
				throw new ArgumentNullException("certStatus");

			this.certId = new hpylg(certId);
			this.certStatus = certStatus;
			this.thisUpdate = new zdiwc(thisUpdate, true);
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
					certId = new hpylg();
					return certId;
				case 0x10000:
				case 0x10001:
				case 0x10002:
					if (thisUpdate == null)
					{
						certStatus = new yqinz();
						return certStatus;
					}
					if (index == 0x10000)
					{
						nextUpdate = new zdiwc();
						return new vcwtl(nextUpdate, 0);
					}
					if (index == 0x10001)
					{
						extensions = new CertificateExtensionCollection();
						return new vcwtl(extensions, 1);
					}
					return null;
				case 2:
					thisUpdate = new zdiwc();
					return thisUpdate;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (certId == null)
				throw new CryptographicException("CertID not found in BasicOcspResponse.");

			if (certStatus == null)
				throw new CryptographicException("CertStatus not found in BasicOcspResponse.");

			if (thisUpdate == null)
				throw new CryptographicException("ThisUpdate not found in BasicOcspResponse.");
		}

		void owhmv.bbgut(gqxtn coder)
		{
			coder.mbjqr(new owhmv[]
			{
				certId,
				certStatus,
				thisUpdate,
				nextUpdate == null ? null : new vcwtl(nextUpdate, 0),
				extensions == null || extensions.Count == 0 ? null : new vcwtl(extensions, 1),
			});
		}
	}
}
