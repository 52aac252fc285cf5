/*
 * Models an OCSP response as a small tree of encodable elements: a status element plus optional
 * response bytes that wrap the basic response. Parse streams raw bytes through a kpdfr decoder
 * into an empty instance, which fills statusElement and responseBytesElement through its owhmv
 * callbacks. bcyuv then derives Status from what was filled and rejects a Success response that
 * has no response bytes. bbgut writes the same two elements back out in the same shape. Validate
 * decides who must have signed the basic response: an attached delegated signer that passes every
 * check, otherwise the checked certificate itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Rebex;
using Rebex.Security.Certificates;
using DateTime = System.DateTime;

namespace galnovex
{
	// https://wiki.openssl.org/index.php/OCSP
	// https://tools.ietf.org/html/rfc6960

	/// <summary>
	/// Handles OCSP correspondence with OCSP-responder.
	/// </summary>
	internal class OcspResponse : owhmv
	{
		/// <summary>
		/// Status of this response
		/// </summary>
		private ixdho status;

		/// <summary>
		/// Status element, either decoded or built from the status code; bcyuv requires it and
		/// reads Status from it, and bbgut always writes it first.
		/// </summary>
		private xurvh statusElement;

		/// <summary>
		/// Optional response bytes; this stays null for error responses, which makes both
		/// BasicResponse and ResponseData null as well.
		/// </summary>
		private vpipw responseBytesElement;

		#region -- Public properties -------------------------------------------------------------

		public ixdho Status
		{
			get { return status; }
		}

		#endregion

		#region #6.2 OCSPResponse ::= SEQUENCE { responseStatus, responseBytes [0] EXPLICIT ResponseBytes OPTIONAL }

		/// <summary>
		/// Null whenever no response bytes exist; Validate dereferences it without a check, so it
		/// needs a response that carries response bytes.
		/// </summary>
		internal ksngx BasicResponse
		{
			get { return responseBytesElement == null ? null : responseBytesElement.mxsoe; }
		}

		internal alzhv ResponseData
		{
			get { return BasicResponse == null ? null : BasicResponse.uodjw; }
		}

		internal OcspResponse()
		{

		}

		internal OcspResponse(ixdho response, ksngx responseBytes)
		{
			// Success always needs a body, while other statuses may omit it and leave
			// responseBytesElement null.
			if (response == ixdho.Success && responseBytes == null) throw new ArgumentException("OcspResponse cannot be null if OcspResponseStatus.Success was specified.", "response");

			status = response;
			// The status is also kept as an encodable element, so bbgut can write it.
			statusElement = new xurvh((int)response);

			if (responseBytes != null)
				responseBytesElement = new vpipw(responseBytes);
		}

		/// <summary>
		/// Returns throwable representation of non-successful (error) response
		/// </summary>
		internal OcspResponse(ixdho statusCode)
		{
			// Only the status and its element are set here; responseBytesElement stays null.
			status = statusCode;
			statusElement = new xurvh((int)statusCode);
		}

		#endregion

		#region #6.3 ResponseBytes ::= SEQUENCE { responseType, response OCTET STRING }

		/// <summary>
		/// Create always returns a new body, so the null check in the chained constructor cannot
		/// fire on this path.
		/// </summary>
		public OcspResponse(ixdho response, Certificate checkedCertificate, DateTime producedAt, yqinz certStatus, params gsadi[] otherSingleResponses)
			: this(response, Create(checkedCertificate, producedAt, certStatus, otherSingleResponses))
		{ }

		private static ksngx Create(Certificate checkedCertificate, DateTime producedAt, yqinz status, gsadi[] otherSingleResponses)
		{
			// The certificate identifier is built from checkedCertificate with SHA-1, and the
			// certificate's subject is passed together with producedAt, the status and any extra
			// single responses.
			return new ksngx(new gbgpv(checkedCertificate, SignatureHashAlgorithm.SHA1), checkedCertificate.GetSubject(), producedAt, status, otherSingleResponses);
		}

		#endregion

		void owhmv.mukxj(impwc tag, bool primitive, int length)
		{
			// Hands the incoming tag to kpdfr.jrjjg with impwc.nrdnv as the expected tag.
			kpdfr.jrjjg(impwc.nrdnv, tag, primitive);
		}

		owhmv owhmv.tbfyx(impwc tag, bool primitive, int length)
		{
			// The child slot is chosen by the length argument: 0 creates and returns a fresh
			// status element, 65536 creates the response bytes and returns them wrapped in vcwtl
			// with 0, and any other value returns null.
			switch (length)
			{
				case 0: statusElement = new xurvh(); return statusElement;
				case 65536: responseBytesElement = new vpipw(); return new vcwtl(responseBytesElement, 0);
				default: return null;
			}
		}

		void owhmv.bcyuv()
		{
			if (statusElement == null)
				throw new CryptographicException("OcspResponseStatus not found in OcspResponse.");

			// An absent status value becomes -1 before the cast.
			status = (ixdho)(statusElement.wvbhi ?? -1);

			if (status == ixdho.Success && responseBytesElement == null)
				throw new CryptographicException("ResponseBytes not found in OcspResponse.");
		}

		/// <summary>
		/// Raw content bytes are ignored; all data arrives through the child elements handed out by
		/// tbfyx.
		/// </summary>
		void owhmv.izzcn(byte[] buffer, int offset, int length)
		{
		}

		void owhmv.bbgut(gqxtn coder)
		{
			// Error responses write only the status; otherwise the response bytes follow it,
			// wrapped the same way tbfyx wraps them on input.
			if (responseBytesElement == null)
				coder.mbjqr(new owhmv[] { statusElement });
			else
				coder.mbjqr(new owhmv[] { statusElement, new vcwtl(responseBytesElement, 0) });
		}

		public byte[] Encode()
		{
			return gqxtn.gelyr(this);
		}

		/// <summary>
		/// Create OCSP response class instance by parsing its raw representation
		/// </summary>
		/// <returns>OCSP response or <c>null</c> upon parsing failure</returns>
		internal static OcspResponse Parse(Stream stream, lmfev log = null)
		{
			// Only a CryptographicException, the kind bcyuv throws, becomes a null result; other
			// exceptions from the stream or the decoder propagate.
			try
			{
				var response = new OcspResponse();

				using (var decoder = new kpdfr(response))
					stream.CopyTo(decoder);

				return response;
			}
			catch (CryptographicException x)
			{
				if (log != null) log.jvivi(LogLevel.Error, "OCSP", "Unable to parse OCSP response: {0}", x);
				return null;
			}
		}

		/// <summary>
		/// Validate OCSP response as offered by <paramref name="cert"/>'s certificate authority,
		/// checking validity of signature.
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="checkTime"></param>
		/// <param name="checkChainValidity"></param>
		/// <param name="log"></param>
		/// <returns></returns>
		internal ValidationStatus Validate(Certificate cert, DateTime? checkTime, bool checkChainValidity, lmfev log)
		{
			// A null log is replaced with npfdn.ktteq, so the logging calls below need no null
			// checks.
			log = log ?? npfdn.ktteq;

			const string CustomLogPrefix = "OCSP";

			// Confirm that responses is signed using a supported digest algorithm 
			if (BasicResponse.ifztu.idgim(false) == 0)
				return ValidationStatus.UnsupportedSignatureAlgorithm;

			// certificates attached to the response
			var certs = BasicResponse.nnqbu;

			// The body runs at most once, because every path either breaks out to the fallback
			// below or returns, so only the first attached certificate is ever tried as a
			// delegated signer.
			while (certs != null && certs.Count > 0)
			{
				// https://tools.ietf.org/html/rfc6960#section-4.2.2.2
				// "OCSP responses can be signed by OCSP signers authorized by the requested revocation information, instead of the issuer of the certificate in question. These OCSP signers MUST belong to one of the following two categories:"

				var result = default(ValidationStatus);
				var signer = certs[0];
				var ekus = signer.GetEnhancedUsage();
				if (ekus == null || Array.IndexOf(ekus, "1.3.6.1.5.5.7.3.9") < 0)
				{
					// "the certificate matches the public key for the request"
					log.okazy(LogLevel.Debug, CustomLogPrefix, "Ignoring delegated OCSP signer - no OcspSigning key usage.");
					break;
				}
				else if (!signer.GetIssuer().Equals(cert.GetSubject()))
				{
					// "the certificate is specifically designated by the CA to sign OCSP responses."
					log.okazy(LogLevel.Debug, CustomLogPrefix, "Ignoring delegated OCSP signer - not issued by same authority.");
					break;
				}
				else if (certs.Count == 1 || aqjgp.tekev(cert.GetPublicKey(), certs[1].GetPublicKey()))
				{
					// When only the signer is attached, or aqjgp.tekev accepts the checked
					// certificate's key against the second attached certificate's key, the signer
					// must carry a valid signature from cert itself.
					if (!signer.zfpnz(cert))
					{
						log.okazy(LogLevel.Debug, CustomLogPrefix, "Ignoring delegated OCSP signer - certificate signature is not valid.");
						break;
					}
				}
				else// check attached signing certificates
				{
					// Otherwise all attached certificates form a chain that is validated without
					// revocation checks, and any chain error rejects the signer.
					var chain = new CertificateChain(certs.ToArray());
					var validationResult = chain.Validate(ValidationOptions.SkipRevocationCheck);
					if (!validationResult.Valid)
					{
						log.cnqnk(LogLevel.Debug, CustomLogPrefix, "Ignoring delegated OCSP signer - chain is not valid (0x{0:X8} - {1}).", validationResult.NativeErrorCode, validationResult.Status);
						break;
					}
				}

				// check whether the OCSP signer is exempt from revocation checking
				if (signer.Extensions.Any(p => p.Oid == "1.3.6.1.5.5.7.48.1.5"))
					log.okazy(LogLevel.Debug, CustomLogPrefix, "Skipping revocation check of delegated OCSP signer (due to 'ocsp-nocheck' extension).");
				else
				{
					// Neither branch checks the signer's revocation; this one only logs how many
					// OCSP and CRL locations the signer lists, or <null>.
					var ocspUris = signer.pjoeb();
					var crlUris = signer.GetCrlDistributionPoints();
					log.cnqnk(LogLevel.Debug, CustomLogPrefix, "Skipping revocation check of delegated OCSP signer ('ocsp-nocheck' extension not found). Issued with AuthorityInfoAccess: {0}, CRL points: {1}.",
						ocspUris == null ? "<null>" : ocspUris.Count.ToString(), crlUris == null ? "<null>" : crlUris.Count.ToString());
				}

				// validate the signature of the response data
				if (!BasicResponse.mlyvi(signer))
				{
					log.okazy(LogLevel.Debug, CustomLogPrefix, "Ignoring delegated OCSP signer - response signature is not valid.");
					break;
				}

				// returns non-successful result if sending date is outside validity of the signer certificate 
				if (checkTime != null)
				{
					// With a check time, the signer's validity window is tested: the start date
					// counts only when checkChainValidity is set, the expiry date always counts,
					// and both sides pass through hyxhg before the comparison.
					var normalCheckTime = checkTime.Value.hyxhg();
					if (checkChainValidity && normalCheckTime < signer.GetEffectiveDate().hyxhg())
						result |= ValidationStatus.TimeNotValid;
					if (normalCheckTime > signer.GetExpirationDate().hyxhg())
						result |= ValidationStatus.TimeNotValid;
				}

				// A signer that passed every check decides the result, either no flags or
				// TimeNotValid, and the fallback below is skipped.
				return result;
			}

			// Fallback when no delegated signer is attached or accepted: the response must be
			// signed by cert itself, which gives either no flags or SignatureNotValid.
			if (BasicResponse.mlyvi(cert) == true)
				return default(ValidationStatus);
			else
				return ValidationStatus.SignatureNotValid;
		}
	}
}
