/*
 * The signed part of a basic OCSP response, ResponseData (RFC 6960, 4.2.1): an optional version
 * in explicit [0], the responder named by name in explicit [1] or by key hash in explicit [2],
 * producedAt, the list of single responses, and optional extensions in explicit [1]. The name and
 * the extensions share tag [1]: tbfyx reads it as the name until a responder has been read and as
 * the extensions after it. bcyuv requires the responder, producedAt and the list, and bbgut writes
 * the fields back in the same order.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class alzhv : owhmv
	{
		private wfcpp version;

		private pkfgt responderName;

		private xerje responderKeyHash;

		private zdiwc producedAt;

		private SingleResponseList responses;

		private CertificateExtensionCollection extensions;

		internal alzhv()
		{
		}

		/// <summary>
		/// Creates response data of version 1 from a responder named by its name.
		/// </summary>
		internal alzhv(DistinguishedName responderName, DateTime producedAt, gsadi[] responses)
		{
			if (responderName == null)
				throw new ArgumentNullException("responderName");
			if (responses == null)
				throw new ArgumentNullException("responses");

			this.responderName = new pkfgt(responderName);
			this.producedAt = new zdiwc(producedAt, true);
			this.responses = new SingleResponseList();
			foreach (gsadi response in responses)
				this.responses.Add(response);
		}

		void owhmv.mukxj(impwc type, bool constructed, int index)
		{
			kpdfr.jrjjg(impwc.nrdnv, type, constructed);
		}

		owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
		{
			switch (index)
			{
				case 0x10000:
					version = new wfcpp();
					return new vcwtl(version, 0);
				case 0x10001:
					if (responderName == null && responderKeyHash == null)
					{
						responderName = new pkfgt();
						return new vcwtl(responderName, 1);
					}
					extensions = new CertificateExtensionCollection();
					return new vcwtl(extensions, 1);
				case 0x10002:
					responderKeyHash = new xerje();
					return new vcwtl(responderKeyHash, 2);
			}

			// The untagged fields are told apart by their types, as the optional version shifts
			// their positions.
			switch (type)
			{
				case impwc.svppu:
					producedAt = new zdiwc();
					return producedAt;
				case impwc.nrdnv:
					responses = new SingleResponseList();
					return responses;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (responderName == null && responderKeyHash == null)
				throw new CryptographicException("ResponderID not found in BasicOcspResponse.");

			if (producedAt == null)
				throw new CryptographicException("ProducedAt not found in BasicOcspResponse.");

			if (responses == null)
				throw new CryptographicException("Responses not found in BasicOcspResponse.");
		}

		void owhmv.bbgut(gqxtn coder)
		{
			coder.mbjqr(new owhmv[]
			{
				version == null ? null : new vcwtl(version, 0),
				responderName == null ? null : new vcwtl(responderName, 1),
				responderKeyHash == null ? null : new vcwtl(responderKeyHash, 2),
				producedAt,
				responses,
				extensions == null || extensions.Count == 0 ? null : new vcwtl(extensions, 1),
			});
		}

		/// <summary>
		/// The SEQUENCE OF SingleResponse; every child becomes a new gsadi, appended in order.
		/// </summary>
		private class SingleResponseList : CryptographicCollection<gsadi>, owhmv
		{
			public SingleResponseList()
				: base(impwc.nrdnv)
			{
			}

			owhmv owhmv.tbfyx(impwc type, bool constructed, int index)
			{
				gsadi item = new gsadi();
				somri.Add(item);
				return item;
			}
		}
	}
}
