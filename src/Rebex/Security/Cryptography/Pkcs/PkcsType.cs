/*
 * Pairs CMS content bytes with a content type OID. ContentInfo keeps the bytes in a whztf and
 * offers them as an array, a stream, a callback pass, a list or the whztf itself, caching one
 * array for the obsolete Content property. ContentInfoNode carries the same pair for encoding and
 * decoding. When built from a ContentInfo it holds that same whztf unless detached, and it writes
 * the type alone or the type plus the content wrapped with number 0.
 */
using System;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// <see cref="T:Rebex.Security.Cryptography.Pkcs.ContentInfo"/> represents the Cryptographic Message Syntax container for content and its type.
	/// </summary>
	/// <remarks>
	/// A content info is the basic syntactic component in CMS, and is used in one form or another in signed-data, enveloped-data,
	/// digested-data, and encrypted-data content types. 
	/// 
	/// Implements the Cryptographic Message Syntax [<see href="http://www.rfc-archive.org/getrfc.php?rfc=3852">RFC 3852</see>] structure.
	/// </remarks>
	internal class ContentInfo
	{
		private readonly ObjectIdentifier content_type;
		private readonly galnovex.whztf data_handle_type3;
		/// <summary>
		/// Cache for Content only, filled on first read. GetContentList, GetContentData,
		/// ProcessContent and ToStream reset it because they expose the whztf, so the next Content
		/// read calls ekjpt again instead of returning an older array.
		/// </summary>
		private byte[] data_bytes;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Rebex.Security.Cryptography.Pkcs.ContentInfo"/> class.
		/// </summary>
		/// <param name="content">Bytes of the content.</param>
		/// <exception cref="ArgumentNullException"><paramref name="content"/> is <b>null</b>.</exception>
		public ContentInfo(byte[] content)
			: this(new ObjectIdentifier("1.2.840.113549.1.7.1"), content)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Rebex.Security.Cryptography.Pkcs.ContentInfo"/> class.
		/// </summary>
		/// <param name="contentType">Object identifier that specifies the content type.</param>
		/// <param name="content">Bytes of the content.</param>
		/// <exception cref="ArgumentNullException"><paramref name="contentType"/> is <b>null</b>. -or- <paramref name="content"/> is <b>null</b>.</exception>
		public ContentInfo(ObjectIdentifier contentType, byte[] content)
		{
			if (contentType == null)
				throw new ArgumentNullException("contentType");
			if (content == null)
				throw new ArgumentNullException("content");

			content_type = contentType;
			data_handle_type3 = new galnovex.whztf(content);
		}

		internal ContentInfo(ObjectIdentifier contentType, galnovex.whztf content)
		{
			if (contentType == null) throw new ArgumentNullException("contentType");
			if (content == null) throw new ArgumentNullException("content");

			content_type = contentType;
			data_handle_type3 = content;
		}

		internal ContentInfo(galnovex.cmgly value)
		{
			// Same default type OID as the byte[] and parameterless constructors.
			content_type = new ObjectIdentifier("1.2.840.113549.1.7.1");
			data_handle_type3 = new galnovex.whztf(value);
		}

		internal ContentInfo()
		{
			content_type = new ObjectIdentifier("1.2.840.113549.1.7.1");
			data_handle_type3 = new galnovex.whztf(new byte[0]);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value identifying the type of content in a content info instance. This is an object identifier (OID).
		/// </summary>
		/// <value>
		/// A <see cref="T:Rebex.Security.Cryptography.Pkcs.ObjectIdentifier"/> containing an object identifier (OID).
		/// </value>
		public ObjectIdentifier ContentType
		{
			get { return content_type; }
		}

		/// <summary>
		/// Gets or sets the content of a content info instance. This is the bytes of the content.
		/// </summary>
		/// <remarks>
		/// Please use <see cref="M:Rebex.Security.Cryptography.Pkcs.ContentInfo.ToArray"/> instead.
		/// </remarks>
		/// <value>The content bytes of the content info instance.</value>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		[Obsolete("This property has been deprecated. Please use ToArray() method instead.", false)]
		public byte[] Content
		{
			get
			{
				// The first read calls ekjpt and keeps the array; later reads return that same
				// array until one of the exposing methods clears it.
				if (data_bytes == null)
					data_bytes = data_handle_type3.ekjpt();

				return data_bytes;
			}
		}

		#endregion

		/// <summary>
		/// Covert the content of a <see cref="T:Rebex.Security.Cryptography.Pkcs.ContentInfo"/> instance to an array of bytes.
		/// </summary>
		/// <returns>Return the converted bytes array.</returns>
		public byte[] ToArray()
		{
			// Calls ekjpt every time and leaves the cache alone, as CopyTo does.
			return data_handle_type3.ekjpt();
		}

		/// <summary>
		/// Copies all the contents of the ContentInfo instance to a target stream
		/// </summary>
		/// <param name="output">The target stream for the copy operation</param>
		public void CopyTo(System.IO.Stream output)
		{
			data_handle_type3.vyvpw(output);
		}

		internal galnovex.idlow<byte> GetContentList()
		{
			data_bytes = null;
			return data_handle_type3.ufipt();
		}

		internal galnovex.whztf GetContentData()
		{
			data_bytes = null;
			return data_handle_type3;
		}

		internal void ProcessContent(Action<byte[], int> callback)
		{
			data_bytes = null;
			data_handle_type3.vfnng(callback);
		}

		/// <summary>
		/// Returns a <see cref="T:System.IO.Stream"/> for reading the content of this ContentInfo.
		/// </summary>
		/// <returns>A <see cref="T:System.IO.Stream"/> for reading the content of this ContentInfo.</returns>
		public System.IO.Stream ToStream()
		{
			data_bytes = null;
			return data_handle_type3.atspc();
		}
	}
}

namespace galnovex
{
	internal class ContentInfoNode : owhmv
	{
		private gadot contentType;
		private whztf content;

		public ContentInfoNode()
		{
		}

		/// <summary>
		/// A null contentInfo still yields a node with the default type and no content. When
		/// detached is set, the content is left out, so bbgut writes only the type.
		/// </summary>
		public ContentInfoNode(Rebex.Security.Cryptography.Pkcs.ContentInfo contentInfo, bool detached)
		{
			if (contentInfo == null)
			{
				contentType = new gadot("1.2.840.113549.1.7.1");
				return;
			}

			contentType = new gadot(contentInfo.ContentType);

			if (!detached)
				content = contentInfo.GetContentData();
		}

		public gadot ContentType
		{
			get { return contentType; }
		}

		public whztf GetContent()
		{
			return content;
		}

		public void SetContent(whztf value)
		{
			content = value; // must be set
		}

		/// <summary>
		/// The copy shares contentType. Content, when present, is replaced by the result of mzeyq,
		/// so a node without content clones to one without content.
		/// </summary>
		public ContentInfoNode Clone()
		{
			var copy = new ContentInfoNode();
			copy.contentType = contentType;

			if (content != null)
				copy.content = content.mzeyq();

			return copy;
		}

		#region ASN1-DER decoding

		void owhmv.mukxj(impwc tag, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, tag, constructed);
		}

		/// <summary>
		/// Index 0 is the type and 65536 is the content, wrapped by vcwtl with number 0 just as
		/// bbgut writes it; content stays null when that element is absent.
		/// </summary>
		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			switch (index)
			{
			case 0: contentType = new gadot(); return contentType;
			case 65536: content = new whztf(); return new vcwtl(content, 0);
			default: return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			// Only the type is required, since detached content leaves the content element out.
			if (contentType == null)
				throw new System.Security.Cryptography.CryptographicException("Content info does not contain a type.");
		}

		void owhmv.bbgut(gqxtn writer)
		{
			// Writes just the type when content is null, as for detached content; otherwise the
			// content follows, wrapped with number 0.
			if (content == null)
				writer.mbjqr(new owhmv[] { contentType });
			else
				writer.mbjqr(new owhmv[] { contentType, new vcwtl(content, 0) });
		}

		#endregion
	}
}
