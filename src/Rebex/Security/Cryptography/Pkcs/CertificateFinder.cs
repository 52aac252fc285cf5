/*
 * Finds the certificate chain for a signer's SubjectIdentifier behind the ICertificateFinder
 * interface. CreateFinder wraps the caller's chains in a ChainListFinder. It checks every
 * certificate of every chain and returns the whole chain on the first match; if nothing matches,
 * it hands the search to Default. Default and AdditionalOnly are StoreFinder instances, and both
 * search the additional store first. After that, only Default goes on through whichever of the My,
 * TrustedPeople and AddressBook stores exist. A certificate found in a store is passed, together
 * with the additional store, to CertificateEngine, and the result is returned as the chain.
 */
using System;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal abstract class CertificateFinder
	{
		/// <summary>
		/// The private constructor means only the nested finder types are ever instantiated.
		/// </summary>
		private CertificateFinder()
		{
		}

		public static ICertificateFinder CreateFinder(params CertificateChain[] certificates)
		{
			return new  CertificateFinder.ChainListFinder(certificates);
		}

		public static readonly ICertificateFinder Default = new CertificateFinder.StoreFinder(false);

		internal static readonly ICertificateFinder AdditionalOnly = new  CertificateFinder.StoreFinder(true);

		private class ChainListFinder : ICertificateFinder
		{
			private readonly CertificateChain[] chains;

			public ChainListFinder(CertificateChain[] chains)
			{
				this.chains = chains;
			}

			public Rebex.Security.Certificates.CertificateChain Find(SubjectIdentifier subjectIdentifier, Rebex.Security.Certificates.CertificateStore additional)
			{
				// A null chain array goes straight to the Default lookup.
				if (this.chains != null)
				{
					for (int i = 0; i < this.chains.Length; i++)
					{
						for (int j = 0; j < this.chains[i].Count; j++)
						{
							// A match on any certificate, not just the first, returns its entire
							// chain. Identifier types other than the two handled below match
							// nothing in this loop.
							SubjectIdentifierType type = subjectIdentifier.Type;
							if (type != SubjectIdentifierType.IssuerAndSerialNumber)
							{
								if (type == SubjectIdentifierType.SubjectKeyIdentifier)
								{
									byte[] subjectKeyIdentifier = this.chains[i][j].GetSubjectKeyIdentifier();
									byte[] array = subjectIdentifier.SubjectKeyIdentifier;
									if (galnovex.aqjgp.tekev(array, subjectKeyIdentifier))
									{
										return this.chains[i];
									}
									// Only when the certificate has no key identifier of its own
									// are SHA-1 values tried instead: first the hash of the raw
									// public key, then the hash of an encoded PublicKeyInfo built
									// from its RSA parameters. A certificate whose own identifier
									// differs is not rehashed.
									if (subjectKeyIdentifier == null)
									{
										HashingAlgorithm hashingAlgorithm = new  HashingAlgorithm(HashingAlgorithmId.SHA1);
										subjectKeyIdentifier = hashingAlgorithm.ComputeHash(this.chains[i][j].GetPublicKey());
										if (galnovex.aqjgp.tekev(array, subjectKeyIdentifier))
										{
											return this.chains[i];
										}
										PublicKeyInfo publicKeyInfo = new  PublicKeyInfo(this.chains[i][j].GetRSAParameters(false, true));
										subjectKeyIdentifier = hashingAlgorithm.ComputeHash(publicKeyInfo.Encode());
										if (galnovex.aqjgp.tekev(array, subjectKeyIdentifier))
										{
											return this.chains[i];
										}
									}
								}
							}
							else if (subjectIdentifier.Issuer.ToString() == this.chains[i][j].GetIssuer().ToString() && galnovex.aqjgp.tekev(subjectIdentifier.SerialNumber, this.chains[i][j].GetSerialNumber()))
							{
								return this.chains[i];
							}
						}
					}
				}
				// When the chains give no match, the additional store and the system stores are
				// still searched.
				return CertificateFinder.Default.Find(subjectIdentifier, additional);
			}
		}

		private class StoreFinder : ICertificateFinder
		{
			private readonly bool additionalOnly;

			public StoreFinder(bool additionalOnly)
			{
				this.additionalOnly = additionalOnly;
			}

			public Rebex.Security.Certificates.CertificateChain Find(SubjectIdentifier subjectIdentifier, Rebex.Security.Certificates.CertificateStore additional)
			{
				// The caller's additional store is searched first, and it is also passed along for
				// chain building on every store hit.
				if (additional != null)
				{
					Rebex.Security.Certificates.CertificateChain certificateChain = CertificateFinder.StoreFinder.FindInStore(additional, subjectIdentifier, additional);
					if (certificateChain != null)
					{
						return certificateChain;
					}
				}
				// AdditionalOnly ends the search here, so it never opens a system store.
				if (this.additionalOnly)
				{
					return null;
				}
				Rebex.Security.Certificates.CertificateStoreName[] array = new Rebex.Security.Certificates.CertificateStoreName[]
				{
					Rebex.Security.Certificates.CertificateStoreName.My,
					Rebex.Security.Certificates.CertificateStoreName.TrustedPeople,
					Rebex.Security.Certificates.CertificateStoreName.AddressBook
				};
				int i = 0;
				while (i < array.Length)
				{
					// Stores that don't exist are skipped, and the first store with a hit wins, in
					// the order My, TrustedPeople, AddressBook. Each opened store is disposed by
					// the using block, even when its result is returned.
					if (Rebex.Security.Certificates.CertificateStore.Exists(array[i]))
					{
						using (Rebex.Security.Certificates.CertificateStore certificateStore = new  Rebex.Security.Certificates.CertificateStore(array[i]))
						{
							Rebex.Security.Certificates.CertificateChain certificateChain2 = CertificateFinder.StoreFinder.FindInStore(certificateStore, subjectIdentifier, additional);
							if (certificateChain2 != null)
							{
								return certificateChain2;
							}
						}
					}
					i++;
					continue;
				}
				return null;
			}

			private static Rebex.Security.Certificates.CertificateChain FindInStore(Rebex.Security.Certificates.CertificateStore store, SubjectIdentifier subjectIdentifier, Rebex.Security.Certificates.CertificateStore additional)
			{
				Rebex.Security.Certificates.DistinguishedName issuer = subjectIdentifier.Issuer;
				byte[] serialNumber = subjectIdentifier.SerialNumber;
				byte[] subjectKeyIdentifier = subjectIdentifier.SubjectKeyIdentifier;
				Rebex.Security.Certificates.Certificate[] array;
				// Every type other than IssuerAndSerialNumber is looked up by subject key
				// identifier.
				if (subjectIdentifier.Type == SubjectIdentifierType.IssuerAndSerialNumber)
				{
					array = store.FindCertificates(issuer, serialNumber, Rebex.Security.Certificates.CertificateFindOptions.None);
				}
				else
				{
					array = store.FindCertificates(Rebex.Security.Certificates.CertificateFindType.SubjectKeyIdentifier, subjectKeyIdentifier, Rebex.Security.Certificates.CertificateFindOptions.None);
				}
				if (array.Length == 0)
				{
					return null;
				}
				// Only the first matching certificate is used; it goes with the additional store
				// to zugfo().snxbb.
				return Rebex.Security.Certificates.CertificateEngine.zugfo().snxbb(array[0], additional);
			}
		}
	}
}
