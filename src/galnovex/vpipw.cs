/*
 * The response bytes of an OCSP response (RFC 6960, 4.2.1): the response type OID and an OCTET
 * STRING holding the encoded response. Only the basic response type (id-pkix-ocsp-basic) is
 * understood; bcyuv decodes the octets into mxsoe and rejects any other type.
 */
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class vpipw : owhmv
	{
		private const string BasicResponseOid = "1.3.6.1.5.5.7.48.1.1";

		private gadot responseType;

		private xerje response;

		private ksngx basicResponse;

		internal vpipw()
		{
		}

		internal vpipw(ksngx basicResponse)
		{
			this.basicResponse = basicResponse;
		}

		/// <summary>
		/// Gets the basic response.
		/// </summary>
		public ksngx mxsoe
		{
			get { return basicResponse; }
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
					responseType = new gadot();
					return responseType;
				case 1:
					response = new xerje();
					return response;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (responseType == null)
				throw new CryptographicException("ResponseType not found in OcspResponse.");

			if (response == null)
				throw new CryptographicException("Response not found in OcspResponse.");

			if (responseType.ufnhq.Value != BasicResponseOid)
				throw new CryptographicException("Unsupported OCSP response type.");

			basicResponse = new ksngx();
			kpdfr.euagg(basicResponse, response.ptqmn);
		}

		void owhmv.bbgut(gqxtn coder)
		{
			coder.mbjqr(new owhmv[] { new gadot(new ObjectIdentifier(BasicResponseOid)), new xerje(gqxtn.gelyr(basicResponse), false) });
		}
	}
}
