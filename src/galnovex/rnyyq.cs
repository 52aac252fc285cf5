/*
 * A certificate-list entry that holds either public-key bytes or certificate bytes, chosen by its
 * igipt type, plus an extension collection. Every extension-related member delegates to that
 * collection, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace galnovex
{
	internal struct rnyyq : IEquatable<rnyyq>, vtijz, IDisposable
	{
		public const string awfxo = "CertificateEntry";
		private igipt entryType;
		private twqcv<byte> publicKeyInfo;
		private twqcv<byte> certificateData;
		private vtijz extensions;

		public igipt yrcdc
		{
			get
			{
				return entryType;
			}
		}

		public twqcv<byte> dczrz
		{
			get
			{
				return publicKeyInfo;
			}
		}

		public twqcv<byte> fcyiz
		{
			get
			{
				return certificateData;
			}
		}

		public twqcv<byte> dtynb()
		{
			if ((byte)yrcdc != 0)
			{
				// Any nonzero type byte selects the public-key bytes, and zero selects the
				// certificate bytes.
				return dczrz;
			}
			return fcyiz;
		}

		public IEnumerable<qiird> zuafg
		{
			get
			{
				return extensions.zuafg;
			}
		}

		public rhmoy<qiird> LastExtension
		{
			get
			{
				return extensions.LastExtension;
			}
		}

		public int guakl
		{
			get
			{
				return extensions.guakl;
			}
		}

		public vtijz wfiyl
		{
			get
			{
				return extensions;
			}
		}

		public rnyyq(igipt type, twqcv<byte> subjectPublicKeyInfo, twqcv<byte> certData, vtijz extensions)
		{
			// Zero-initialises every field before validation, since a struct constructor must
			// assign them all.
			this = default(rnyyq);
			switch (type)
			{
			// Only ahxuk and tttge are accepted, and each requires its own buffer to be set; the
			// buffer for the other kind is stored without any check.
			default:
				throw new ArgumentException("type");
			case igipt.ahxuk:
				if (subjectPublicKeyInfo.uvgli)
				{
					throw new ArgumentNullException("asn1SubjectPublicKeyInfo");
				}
				break;
			case igipt.tttge:
				if (certData.uvgli)
				{
					throw new ArgumentNullException("certData");
				}
				break;
			}
			entryType = type;
			publicKeyInfo = subjectPublicKeyInfo;
			certificateData = certData;
			this.extensions = extensions;
		}

		public rhmoy<qiird> FirstOccurrence(gnrok type)
		{
			return wfiyl.FirstOccurrence(type);
		}

		public int dlpze()
		{
			return wfiyl.dlpze();
		}

		public bool ValidOccurrence(gnrok type)
		{
			return wfiyl.ValidOccurrence(type);
		}

		public void ncjhb(qiird extension)
		{
			extensions.ncjhb(extension);
		}

		public void ResetExtensionsAndRecreate()
		{
			extensions.ResetExtensionsAndRecreate();
		}

		public bool Equals(rnyyq other)
		{
			if (entryType == other.entryType && publicKeyInfo.Equals(other.publicKeyInfo) && certificateData.Equals(other.certificateData))
			{
				return zuafg.Equals(other.zuafg);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is rnyyq && Equals((rnyyq)obj);
		}

		public override int GetHashCode()
		{
			// Combines type, both buffers and the extensions with the multiply-by-397-and-xor
			// pattern, in the same order that Equals compares them.
			return (((byte)entryType * 397 ^ publicKeyInfo.GetHashCode()) * 397 ^ certificateData.GetHashCode()) * 397 ^ zuafg.GetHashCode();
		}

		public override string ToString()
		{
			return cwzrh.xqzrf(this, new uphue()).ToString();
		}

		public void Dispose()
		{
			vtijz current = extensions;
			// Sets the field to null atomically and disposes the old collection only when the swap
			// still finds the value it read, so repeated or racing Dispose calls on the same
			// instance dispose it once.
			if (current != null && Interlocked.CompareExchange(ref extensions, null, current) != null)
			{
				current.Dispose();
			}
		}
	}
}
