/*
 * A certificate store is either a system store of the current user, opened read-only through
 * X509Store, or a temporary in-memory store over the certificates given to the constructor.
 * Searches read the certificates of either kind and compare them one by one.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a certificate store: a system store or a temporary store of given certificates.
	/// </summary>
	public class CertificateStore : IDisposable
	{
		private X509Store systemStore;

		private readonly List<Certificate> certificates;

		/// <summary>
		/// Opens the system store of the current user with the given name, read-only.
		/// </summary>
		/// <param name="name">Name of the store.</param>
		public CertificateStore(CertificateStoreName name)
		{
			this.systemStore = new X509Store(ToStoreName(name), StoreLocation.CurrentUser);
			this.systemStore.Open(OpenFlags.ReadOnly);
		}

		/// <summary>
		/// Creates a temporary store that holds the given certificates.
		/// </summary>
		/// <param name="certificates">Certificates of the store.</param>
		public CertificateStore(IEnumerable<Certificate> certificates)
		{
			if (certificates == null)
				throw new ArgumentNullException("certificates");

			this.certificates = new List<Certificate>();
			foreach (Certificate certificate in certificates)
			{
				if (certificate != null)
					this.certificates.Add(certificate);
			}
		}

		/// <summary>
		/// Returns whether the system store of the current user with the given name exists.
		/// </summary>
		/// <param name="name">Name of the store.</param>
		public static bool Exists(CertificateStoreName name)
		{
			try
			{
				using (X509Store store = new X509Store(ToStoreName(name), StoreLocation.CurrentUser))
				{
					store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
					return true;
				}
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		/// <summary>
		/// Finds the certificates with the given issuer and serial number.
		/// </summary>
		/// <param name="issuer">Issuer name.</param>
		/// <param name="serialNumber">Serial number, big-endian.</param>
		/// <param name="options">Search options.</param>
		public Certificate[] FindCertificates(DistinguishedName issuer, byte[] serialNumber, CertificateFindOptions options)
		{
			if (issuer == null)
				throw new ArgumentNullException("issuer");
			if (serialNumber == null)
				throw new ArgumentNullException("serialNumber");

			List<Certificate> found = new List<Certificate>();
			foreach (Certificate certificate in GetCertificates())
			{
				if (issuer.Equals(certificate.GetIssuer()) && SameBytes(TrimSerial(serialNumber), TrimSerial(certificate.GetSerialNumber())))
					found.Add(certificate);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Finds the certificates whose property of the given kind equals the value.
		/// </summary>
		/// <param name="findType">Property to compare.</param>
		/// <param name="value">Value to look for.</param>
		/// <param name="options">Search options.</param>
		public Certificate[] FindCertificates(CertificateFindType findType, object value, CertificateFindOptions options)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			List<Certificate> found = new List<Certificate>();
			switch (findType)
			{
				case CertificateFindType.SubjectKeyIdentifier:
					byte[] keyId = value as byte[];
					if (keyId == null)
						throw new ArgumentException("A subject key identifier must be a byte array.", "value");

					foreach (Certificate certificate in GetCertificates())
					{
						byte[] own = certificate.GetSubjectKeyIdentifier();
						if (own != null && SameBytes(own, keyId))
							found.Add(certificate);
					}
					break;

				default:
					throw new ArgumentOutOfRangeException("findType");
			}
			return found.ToArray();
		}

		/// <summary>
		/// Closes the system store; a temporary store has nothing to release.
		/// </summary>
		public void Dispose()
		{
			if (this.systemStore != null)
			{
				this.systemStore.Dispose();
				this.systemStore = null;
			}
		}

		private IEnumerable<Certificate> GetCertificates()
		{
			if (this.certificates != null)
				return this.certificates;

			if (this.systemStore == null)
				throw new ObjectDisposedException("CertificateStore");

			List<Certificate> list = new List<Certificate>();
			foreach (X509Certificate2 certificate in this.systemStore.Certificates)
				list.Add(new Certificate(certificate.RawData));
			return list;
		}

		private static byte[] TrimSerial(byte[] serial)
		{
			// Leading zero octets do not change the INTEGER's value.
			int start = 0;
			while (start < serial.Length - 1 && serial[start] == 0)
				start++;
			byte[] trimmed = new byte[serial.Length - start];
			Array.Copy(serial, start, trimmed, 0, trimmed.Length);
			return trimmed;
		}

		private static bool SameBytes(byte[] a, byte[] b)
		{
			return a.AsSpan().SequenceEqual(b);
		}

		private static StoreName ToStoreName(CertificateStoreName name)
		{
			switch (name)
			{
				case CertificateStoreName.My:
					return StoreName.My;
				case CertificateStoreName.TrustedPeople:
					return StoreName.TrustedPeople;
				case CertificateStoreName.AddressBook:
					return StoreName.AddressBook;
				default:
					throw new ArgumentOutOfRangeException("name");
			}
		}
	}
}
