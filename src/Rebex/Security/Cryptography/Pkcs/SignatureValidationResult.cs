/*
 * Accumulates signature validation outcomes as bit flags. Each AddStatus overload ORs new flags
 * into the signature status or the certificate status, and any certificate problem also sets
 * CertificateNotValid. As a result, Valid stays true only while no signature flag at all is set.
 */
#nullable enable
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class SignatureValidationResult
	{
		public SignatureValidationStatus Status => _status;
		public ValidationStatus CertificateValidationStatus => _certificateStatus;
		public bool Valid => _status == 0;

		SignatureValidationStatus _status;
		ValidationStatus _certificateStatus;

		internal void AddStatus(SignatureValidationStatus status)
		{
			_status |= status;
		}

		internal void AddStatus(ValidationStatus status)
		{
			_certificateStatus |= status;

			if (status != 0)
				_status |= SignatureValidationStatus.CertificateNotValid;
		}

		internal void AddStatus(SignatureValidationResult result)
		{
			_status |= result._status;
			_certificateStatus |= result._certificateStatus;
		}

		internal void AddStatus(ValidationResult result)
		{
			_certificateStatus |= result.Status;

			if (!result.Valid)
				_status |= SignatureValidationStatus.CertificateNotValid;
		}

		/// <summary>
		/// A nonzero initial status makes the result invalid from the start, because flags are only
		/// ever added and never cleared.
		/// </summary>
		internal SignatureValidationResult(SignatureValidationStatus initialStatus = 0)
		{
			_status = initialStatus;
		}
	}
}
