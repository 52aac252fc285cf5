/*
 * Value type pairing a certificate extension OID with its values, both as raw bytes, used as the
 * element type of OidFiltersExtension.Filters. The constructor rejects null buffers and sets
 * _entrySet, so a default instance reports IsSet false. Equality and hashing use only the two byte
 * buffers.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal struct OidFilter : IEquatable<OidFilter>
	{
		private bool _entrySet;
		private galnovex.twqcv<byte> _certificateExtensionOid;
		private galnovex.twqcv<byte> _certificateExtensionValues;

		#region Constructors

		public OidFilter(galnovex.twqcv<byte> certificateExtensionOid, galnovex.twqcv<byte> certificateExtensionValues)
			: this()
		{
			// A view with no array counts as null.
			if (!certificateExtensionOid.aiiww)
			{
				throw new ArgumentNullException(nameof(certificateExtensionOid));
			}
			if (!certificateExtensionValues.aiiww)
			{
				throw new ArgumentNullException(nameof(certificateExtensionValues));
			}
			_certificateExtensionOid = certificateExtensionOid;
			_certificateExtensionValues = certificateExtensionValues;
			_entrySet = true;
		}

		#endregion Constructors

		#region Properties

		public bool IsSet => _entrySet;

		public galnovex.twqcv<byte> CertificateExtensionOid => _certificateExtensionOid;

		public galnovex.twqcv<byte> CertificateExtensionValues => _certificateExtensionValues;

		#endregion Properties

		#region Equality members

		public bool Equals(OidFilter other)
		{
			// Equality ignores _entrySet and compares only the OID and values buffers.
			return CertificateExtensionOid.Equals(other.CertificateExtensionOid) && CertificateExtensionValues.Equals(other.CertificateExtensionValues);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is OidFilter && Equals((OidFilter)obj);
		}

		public override int GetHashCode()
		{
			return CertificateExtensionOid.GetHashCode() * 397 ^ CertificateExtensionValues.GetHashCode();
		}

		#endregion
	}
}
