/*
 * One entry of a certificate revocation list (RFC 5280, 5.1.2.6): the serial number of a revoked
 * certificate, the date it was revoked and optional entry extensions, which may give a reason.
 */
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using galnovex;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents a revoked certificate entry of a certificate revocation list.
	/// </summary>
	public class RevokedCertificate : owhmv
	{
		private const string ReasonCodeOid = "2.5.29.21";

		private wfcpp serialNumber;

		private zdiwc revocationDate;

		private CertificateExtensionCollection extensions;

		internal RevokedCertificate()
		{
		}

		/// <summary>
		/// Gets the date when the certificate was revoked.
		/// </summary>
		public DateTime RevocationDate
		{
			get { return revocationDate.ryrlm(); }
		}

		/// <summary>
		/// Returns the reason code of the entry, or null when the entry has no reason code extension.
		/// </summary>
		public RevocationReason? GetRevocationReason()
		{
			if (extensions == null)
				return null;

			CertificateExtension extension = extensions[ReasonCodeOid];
			if (extension == null)
				return null;

			try
			{
				int code;
				if (TryReadCode(extension.Value, out code))
					return (RevocationReason)code;
			}
			catch (AsnContentException ex)
			{
				throw new CryptographicException("Invalid reason code.", ex);
			}
			throw new CryptographicException("Invalid reason code.");
		}

		/// <summary>
		/// Reads the ENUMERATED value of a reason code; values outside 0 to 255 are refused.
		/// </summary>
		private static bool TryReadCode(byte[] encoded, out int code)
		{
			AsnReader reader = new AsnReader(encoded, AsnEncodingRules.BER);
			ReadOnlySpan<byte> bytes = reader.ReadEnumeratedBytes().Span;
			reader.ThrowIfNotEmpty();
			code = 0;
			if (bytes.Length > 2 || (bytes.Length == 2 && bytes[0] != 0) || (bytes[0] & 0x80) != 0)
				return false;
			code = bytes[bytes.Length - 1];
			return true;
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
		}

		/// <summary>
		/// Children in order: the serial number, the revocation date and the optional extensions.
		/// </summary>
		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					serialNumber = new wfcpp();
					return serialNumber;
				case 1:
					revocationDate = new zdiwc();
					return revocationDate;
				case 2:
					extensions = new CertificateExtensionCollection();
					return extensions;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (serialNumber == null || revocationDate == null)
				throw new CryptographicException("Invalid revoked certificate entry.");
		}

		/// <summary>
		/// An absent or empty extension list is left out.
		/// </summary>
		void owhmv.bbgut(gqxtn writer)
		{
			owhmv entryExtensions = extensions != null && extensions.Count > 0 ? extensions : null;
			writer.mbjqr(new owhmv[] { serialNumber, revocationDate, entryExtensions });
		}
	}
}
