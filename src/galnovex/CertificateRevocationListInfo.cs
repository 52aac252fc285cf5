/*
 * Decodes a certificate revocation list body through the owhmv callbacks and writes it back. mukxj
 * starts the outer element, tbfyx returns the object that decodes each child, bcyuv checks the
 * mandatory fields once decoding ends, and bbgut writes the fields in sequence order. The
 * decodeOffset field is shared between mukxj and tbfyx, and it lets the optional version and
 * nextUpdate elements shift the positions of later children.
 */
using System;
using System.Collections;
using Rebex.Security.Cryptography.Pkcs;
using PKCS = Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	/// <summary>
	/// Represents a single X509 Certificate Revocation List (CRL).
	/// </summary>
	internal class CertificateRevocationListInfo : owhmv
	{
		// Version
		private wfcpp version;

		// Signature algorithm
		private PKCS::AlgorithmIdentifier signatureAlgorithm;

		// Issuer
		private pkfgt issuer;

		// Update time.
		private zdiwc thisUpdate;

		// Date the next CRL will be issued.
		private zdiwc nextUpdate;

		// Offset of the decoded fields, shifted when optional fields are present
		private int decodeOffset;

		// List of the serial numbers we consider to be revoked, i.e. any certificate
		// with one of these serial numbers in this issuers certificate store should
		// no longer be deemed valid.
		private PKCS::RevokedCertificateCollection revokedCertificates = new PKCS::RevokedCertificateCollection();

		// The certificate extensions contained in this CRL.
		private Rebex.Security.Certificates.CertificateExtensionCollection extensions = new Rebex.Security.Certificates.CertificateExtensionCollection();

		/// <summary>
		/// Builds a list for encoding. The version is fixed and the issuer is the subject name of
		/// issuerCertificate, so that argument must not be null.
		/// </summary>
		internal CertificateRevocationListInfo(Rebex.Security.Certificates.Certificate issuerCertificate, PKCS::AlgorithmIdentifier algorithm, DateTime updateTime, DateTime nextUpdateTime)
		{
			// fixed version
			version = new wfcpp(0x01);
			signatureAlgorithm = algorithm;
			issuer = new pkfgt(issuerCertificate.GetSubject());
			thisUpdate = new zdiwc(updateTime);
			nextUpdate = new zdiwc(nextUpdateTime);
		}

		/// <summary>
		/// Only the two collections start non-null, so bcyuv rejects the instance unless decoding
		/// fills signatureAlgorithm, issuer and thisUpdate.
		/// </summary>
		internal CertificateRevocationListInfo()
		{
		}

		/// <summary>
		/// Gets the algorithm used to sign this instance of <see cref="CertificateRevocationListInfo"/>.
		/// </summary>
		public PKCS::AlgorithmIdentifier SignatureAlgorithm
		{
			get
			{
				return signatureAlgorithm;
			}
		}

		/// <summary>
		/// Gets the issuer for this instance of <see cref="CertificateRevocationListInfo"/>.
		/// </summary>
		public Rebex.Security.Certificates.DistinguishedName Issuer
		{
			get
			{
				return issuer.tseua;
			}
		}

		/// <summary>
		/// Gets the start date.
		/// </summary>
		public DateTime ThisUpdate
		{
			get
			{
				return thisUpdate.ryrlm();
			}
		}

		/// <summary>
		/// Gets the expiration date for this instance of <see cref="CertificateRevocationListInfo"/>.
		/// </summary>
		public DateTime NextUpdate
		{
			get
			{
				// If nextUpdate is not filled in, we default to next day (this is the default
				// in X.509).
				if (nextUpdate == null)
				{
					return thisUpdate.ryrlm().AddDays(1);
				}
				return nextUpdate.ryrlm();
			}
		}

		/// <summary>
		/// Gets the collection of revoked certificates for this instance of <see cref="CertificateRevocationListInfo"/>.
		/// </summary>
		public PKCS::RevokedCertificateCollection RevokedCertificates
		{
			get
			{
				return revokedCertificates;
			}
		}

		/// <summary>
		/// Gets the <see cref="Rebex.Security.Certificates.CertificateExtensionCollection">
		/// CertificateExtensionCollection</see> of this instance of <see cref="CertificateRevocationListInfo"/>.
		/// </summary>
		public Rebex.Security.Certificates.CertificateExtensionCollection Extensions
		{
			get
			{
				return extensions;
			}
		}

		/// <summary>
		/// Resetting decodeOffset here makes tbfyx map child indexes from the start again each time
		/// the outer element begins.
		/// </summary>
		void owhmv.mukxj(impwc tag, bool isConstructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, tag, isConstructed);

			// reset decode offset
			decodeOffset = 0;
		}

		owhmv owhmv.tbfyx(impwc tag, bool isConstructed, int index)
		{
			// Indexes from 0x10000 up are not sequence positions. Only 0x10000 itself gets a
			// handler, the same extensions wrapper that bbgut writes, and any higher index gets
			// null.
			if (index >= 0x10000)
			{
				if (index == 0x10000)
				{
					return new vcwtl(extensions, 0);
				}
				return null;
			}

			// Subtracting decodeOffset maps each child to its field. For example, with version and
			// nextUpdate both present: index 0 is the version (offset becomes 1), 1 maps to 0 for
			// the algorithm, 2 to 1 for the issuer, 3 to 2 for thisUpdate, 4 to 3 for nextUpdate
			// (offset becomes 2), and 5 maps to 3 again for the revoked list.
			switch (index - decodeOffset)
			{
				case 0x00:
					// The version is accepted only as the very first child. Once decodeOffset is
					// 1, this same case serves the signature algorithm.
					if ((decodeOffset == 0) && (tag == impwc.xdjgr))
					{
						version = new wfcpp();
						// this is version #1, we don't care about it so far
						decodeOffset = 1;
						return version;
					}
					signatureAlgorithm = new PKCS::AlgorithmIdentifier();
					return signatureAlgorithm;

				case 0x01:
					issuer = new pkfgt();
					return issuer;

				case 0x02:
					thisUpdate = new zdiwc();
					return thisUpdate;

				case 0x03:
					if ((tag == impwc.lionq) || (tag == impwc.svppu))
					{
						// The null check means only the first time element here becomes
						// nextUpdate. After the offset moves, position 3 is tried again and falls
						// through to the nrdnv check.
						if (nextUpdate == null)
						{
							nextUpdate = new zdiwc();
							decodeOffset++;
							return nextUpdate;
						}
					}
					if (tag == impwc.nrdnv)
					{
						// The new collection replaces the current one, so this instance holds only
						// the decoded entries.
						revokedCertificates = new PKCS::RevokedCertificateCollection();
						return revokedCertificates;
					}
					break;
			}
			return null;
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// nextUpdate, the revoked list and the extensions are optional and are not checked here.
		/// </summary>
		void owhmv.bcyuv()
		{
			// Run a final check to determine whether or not this was a
			// valid CRL and all mandatory fields were filled in.
			if (signatureAlgorithm == null)
			{
				throw new System.Security.Cryptography.CryptographicException(
					"Signature not found in certificate.");
			}

			if (issuer == null)
			{
				throw new System.Security.Cryptography.CryptographicException(
					"Issuer algorithm not found in certificate.");
			}

			if (thisUpdate == null)
			{
				throw new System.Security.Cryptography.CryptographicException(
					"Update time not found in certificate.");
			}
		}

		/// <summary>
		/// Fields are written as one nrdnv element in the order tbfyx reads them. A null version or
		/// nextUpdate is left out, and so is an empty revoked list or extension collection.
		/// </summary>
		void owhmv.bbgut(gqxtn writer)
		{
			ArrayList paList;
			PKCS::RevokedCertificateCollection rcList;
			Rebex.Security.Certificates.CertificateExtensionCollection extList;

			paList = new ArrayList();
			if (version != null)
			{
				paList.Add(version);
			}

			paList.Add(signatureAlgorithm);
			paList.Add(issuer);
			paList.Add(thisUpdate);
			if (nextUpdate != null)
			{

				paList.Add(nextUpdate);
			}

			rcList = revokedCertificates;
			if (rcList.Count > 0)
			{
				paList.Add(rcList);
			}

			extList = extensions;
			if (extList.Count > 0)
			{
				paList.Add(new vcwtl(extList, 0));
			}

			writer.nmlrk(impwc.nrdnv, paList);
		}
	}
}
