/*
 * A chain engine names the system store location whose intermediate (CA) and root stores supply
 * issuer certificates when a chain is built, and whose root store says which roots are trusted.
 * Stores that cannot be opened supply nothing.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Source of system issuer certificates for chain building.
	/// </summary>
	internal sealed class CertificateChainEngine
	{
		/// <summary>The engine of the local machine's stores, used by default.</summary>
		internal static readonly CertificateChainEngine LocalMachine = new CertificateChainEngine(StoreLocation.LocalMachine);

		/// <summary>The engine of the current user's stores.</summary>
		public static readonly CertificateChainEngine CurrentUser = new CertificateChainEngine(StoreLocation.CurrentUser);

		private readonly StoreLocation location;

		private CertificateChainEngine(StoreLocation location)
		{
			this.location = location;
		}

		/// <summary>
		/// Returns whether the certificate is in the root store of the engine's location. A store
		/// that cannot be opened trusts nothing.
		/// </summary>
		internal bool IsTrustedRoot(Certificate certificate)
		{
			byte[] raw = certificate.GetRawCertData();
			try
			{
				using (X509Store store = new X509Store(StoreName.Root, this.location))
				{
					store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
					foreach (X509Certificate2 trusted in store.Certificates)
					{
						if (trusted.RawData.AsSpan().SequenceEqual(raw))
							return true;
					}
				}
			}
			catch (CryptographicException)
			{
			}
			return false;
		}

		/// <summary>
		/// Returns the certificates of the intermediate and root stores of the engine's location.
		/// </summary>
		internal List<Certificate> GetIssuerCandidates()
		{
			List<Certificate> list = new List<Certificate>();
			foreach (StoreName name in new StoreName[] { StoreName.CertificateAuthority, StoreName.Root })
			{
				try
				{
					using (X509Store store = new X509Store(name, this.location))
					{
						store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
						foreach (X509Certificate2 certificate in store.Certificates)
							list.Add(new Certificate(certificate.RawData));
					}
				}
				catch (CryptographicException)
				{
					// A store that does not exist or cannot be opened adds no candidates.
				}
			}
			return list;
		}
	}
}
