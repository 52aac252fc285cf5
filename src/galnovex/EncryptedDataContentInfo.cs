/*
 * Encodes and decodes the encrypted content part of a CMS message: a content type, the encryption
 * algorithm identifier and optional encrypted bytes. EncryptedDataContentInfo is filled either
 * from a ContentInfo, whose whztf becomes the encrypted bytes, or by decoding.
 * CreateSymmetricAlgorithm turns the identifier into a cipher through wharq.
 * EncryptedContentWrapper serves writing only: it emits the whztf as its single child and throws
 * NotSupportedException on every decoding call.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal class EncryptedContentWrapper : owhmv
	{
		private readonly whztf content;

		public EncryptedContentWrapper(whztf content)
		{
			this.content = content;
		}

		void owhmv.mukxj(impwc tag, bool constructed, int index)
		{
			// Decoding never goes through this wrapper; EncryptedDataContentInfo reads the content
			// through prawo directly.
			throw new NotSupportedException();
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			throw new NotSupportedException();
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		void owhmv.bcyuv()
		{
			throw new NotSupportedException();
		}

		void owhmv.bbgut(gqxtn writer)
		{
			writer.mbjqr(new owhmv[] { content });
		}
	}

	/// <summary>
	/// Represents the encrypted-data content type and its type.
	/// </summary>
	/// <remarks>
	/// Implements the Cryptographic Message Syntax [<see href="http://www.rfc-archive.org/getrfc.php?rfc=3852">RFC 3852</see>] structure.
	/// </remarks>
	internal class EncryptedDataContentInfo : owhmv
	{
		private gadot contentType;
		private Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier encryptionAlgorithm;
		private whztf encryptedContent;

		#region Constructors

		/// <overloads>
		/// Initializes a new instance of the <see cref="EncryptedDataContentInfo"/> class.
		/// </overloads>
		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptedDataContentInfo"/> class.
		/// </summary>
		public EncryptedDataContentInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptedDataContentInfo"/> class.
		/// </summary>
		public EncryptedDataContentInfo(Rebex.Security.Cryptography.Pkcs.ContentInfo contentInfo, Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier algorithm)
		{
			// contentInfo is required. GetContentData clears its Content cache and hands over the
			// same whztf, which becomes encryptedContent.
			contentType = new gadot(contentInfo.ContentType);
			encryptedContent = contentInfo.GetContentData();
			encryptionAlgorithm = algorithm;
		}

		#endregion

		/// <summary>
		/// encryptedContent may be absent, in which case the copy has none; type and algorithm
		/// are shared with the copy.
		/// </summary>
		public EncryptedDataContentInfo Clone()
		{
			var copy = new EncryptedDataContentInfo();
			copy.contentType = contentType;
			copy.encryptionAlgorithm = encryptionAlgorithm;
			copy.encryptedContent = encryptedContent == null ? null : encryptedContent.mzeyq();
			return copy;
		}

		#region Properties

		/// <summary>
		/// Gets a value identifying the type of content in the encrypted-data content type. This is an object identifier (OID).
		/// </summary>
		public gadot ContentType
		{
			get { return contentType; }
		}

		/// <summary>
		/// Gets the algorithm used to encrypt the encrypted-data content type.
		/// </summary>
		/// <value>
		/// A <see cref="T:Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier"/> containing the encryption algorithm used.
		/// </value>
		public Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier ContentEncryptionAlgorithm
		{
			get { return encryptionAlgorithm; }
		}

		/// <summary>
		/// Gets a value that represents the encrypted value of the encrypted-data content type.
		/// </summary>
		internal whztf GetEncryptedContent()
		{
			return encryptedContent;
		}

		#endregion

		#region Encoding/decoding

		void owhmv.mukxj(impwc tag, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, tag, constructed);
		}

		/// <summary>
		/// Index 65536 reads the content through prawo with number 0 and impwc.elifm, whereas bbgut
		/// writes it through EncryptedContentWrapper inside prawo with impwc.nrdnv.
		/// </summary>
		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			switch (index)
			{
			case 0: contentType = new gadot(); return contentType;
			case 1: encryptionAlgorithm = new Rebex.Security.Cryptography.Pkcs.AlgorithmIdentifier(); return encryptionAlgorithm;
			case 65536: encryptedContent = new whztf(); return new prawo(encryptedContent, 0, impwc.elifm);
			default: return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			// Type and algorithm are required. Missing encrypted content is allowed, and bbgut
			// then writes only the first two elements.
			if (contentType == null)
				throw new CryptographicException("Content info does not contain a type.");
			if (encryptionAlgorithm == null)
				throw new CryptographicException("Content info does not contain an encryption algorithm.");
		}

		void owhmv.bbgut(gqxtn writer)
		{
			if (encryptedContent == null)
				writer.mbjqr(new owhmv[] { contentType, encryptionAlgorithm });
			else
			{
				writer.mbjqr(new owhmv[] {
					contentType, encryptionAlgorithm, new prawo(new EncryptedContentWrapper(encryptedContent), 0, impwc.nrdnv) });
			}
		}

		#endregion

		/// <summary>
		/// Creates the symmetric algorithm used to decrypt the encrypted-data content type.
		/// </summary>
		internal Rebex.Security.Cryptography.SymmetricKeyAlgorithm CreateSymmetricAlgorithm()
		{
			return encryptionAlgorithm.wharq();
		}
	}
}
