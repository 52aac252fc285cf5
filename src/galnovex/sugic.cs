/*
 * An EC private key, ECPrivateKey (RFC 5915, 3): version 1, the private value as an OCTET STRING,
 * the named curve in explicit [0] and the public point as a BIT STRING in explicit [1], both
 * optional. tbfyx reads the tagged fields by tag and the others by type; bcyuv requires the
 * version and the private value, and bbgut writes the fields back in the same order.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class sugic : owhmv
	{
		private wfcpp version;

		private xerje privateKey;

		private gadot curve;

		private ojkzr publicKey;

		internal sugic()
		{
		}

		/// <summary>
		/// Creates a version 1 key from the private value, with the public point and the named
		/// curve when they are given.
		/// </summary>
		internal sugic(byte[] privateKey, byte[] publicKey, ObjectIdentifier curveOid)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");

			this.version = new wfcpp(1);
			this.privateKey = new xerje(privateKey);
			if (curveOid != null)
				this.curve = new gadot(curveOid);
			if (publicKey != null)
				this.publicKey = new ojkzr(publicKey, 0);
		}

		/// <summary>
		/// Gets the private value.
		/// </summary>
		public xerje tehek
		{
			get { return privateKey; }
		}

		/// <summary>
		/// Gets the named curve, or null when the key carries none.
		/// </summary>
		public ObjectIdentifier CurveOid
		{
			get { return curve == null ? null : curve.ufnhq; }
		}

		/// <summary>
		/// Gets the public point, or null when the key carries none.
		/// </summary>
		public ojkzr pzwns
		{
			get { return publicKey; }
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
					curve = new gadot();
					return new vcwtl(curve, 0);
				case 0x10001:
					publicKey = new ojkzr();
					return new vcwtl(publicKey, 1);
			}

			switch (type)
			{
				case impwc.xdjgr:
					version = new wfcpp();
					return version;
				case impwc.elifm:
					privateKey = new xerje();
					return privateKey;
				default:
					return null;
			}
		}

		void owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void owhmv.bcyuv()
		{
			if (version == null || version.bsvth() != 1)
				throw new CryptographicException("Unsupported EC private key version.");

			if (privateKey == null)
				throw new CryptographicException("Private key not found in EC private key.");
		}

		void owhmv.bbgut(gqxtn coder)
		{
			coder.mbjqr(new owhmv[]
			{
				version,
				privateKey,
				curve == null ? null : new vcwtl(curve, 0),
				publicKey == null ? null : new vcwtl(publicKey, 1),
			});
		}
	}
}
