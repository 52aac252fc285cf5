using System;
using System.Security.Cryptography;
using Asn1Internal;
using Rebex.Internal;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A public key with the identifier of its algorithm, encoded as the X.509 SubjectPublicKeyInfo
	/// SEQUENCE of an AlgorithmIdentifier and a BIT STRING that holds the key.
	/// </summary>
	public class PublicKeyInfo : IAsn1Object, galnovex.owhmv
	{
		internal const string RsaOid = "1.2.840.113549.1.1.1";
		internal const string DsaOid = "1.2.840.10040.4.1";

		private AlgorithmIdentifier algorithm;
		private BitStringValue publicKey;

		/// <summary>
		/// The element read through owhmv, decoded into the fields when it ends.
		/// </summary>
		private galnovex.hpylg element;

		/// <summary>
		/// Creates an empty instance for decoding.
		/// </summary>
		public PublicKeyInfo()
		{
		}

		/// <summary>
		/// Creates a public key info from an algorithm identifier and the contents of the key BIT STRING.
		/// </summary>
		public PublicKeyInfo(AlgorithmIdentifier algorithm, byte[] publicKey)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			if (publicKey == null)
				throw new ArgumentNullException("publicKey");

			this.algorithm = algorithm;
			this.publicKey = new BitStringValue(publicKey);
		}

		/// <summary>
		/// Creates an RSA public key info (rsaEncryption with NULL parameters) from the modulus and exponent.
		/// </summary>
		public PublicKeyInfo(RSAParameters parameters)
		{
			if (parameters.Modulus == null || parameters.Exponent == null)
				throw new CryptographicException("RSA modulus or exponent is missing.");

			this.algorithm = new AlgorithmIdentifier(RsaOid, new Asn1Null().GetEncoded());
			RsaPublicKey key = new RsaPublicKey(new Asn1Integer(parameters.Modulus, false), new Asn1Integer(parameters.Exponent, false));
			this.publicKey = new BitStringValue(Asn1Writer.Encode(key));
		}

		/// <summary>
		/// Creates a DSA public key info with the domain parameters in the algorithm identifier and Y as the key.
		/// </summary>
		public PublicKeyInfo(DSAParameters parameters)
		{
			if (parameters.P == null || parameters.Q == null || parameters.G == null || parameters.Y == null)
				throw new CryptographicException("DSA parameters are incomplete.");

			DssParameters domain = new DssParameters(new Asn1Integer(parameters.P, false), new Asn1Integer(parameters.Q, false), new Asn1Integer(parameters.G, false));
			this.algorithm = new AlgorithmIdentifier(DsaOid, Asn1Writer.Encode(domain));
			this.publicKey = new BitStringValue(Asn1Writer.Encode(new Asn1Integer(parameters.Y, false)));
		}

		/// <summary>
		/// Gets the identifier of the key algorithm.
		/// </summary>
		public AlgorithmIdentifier KeyAlgorithm
		{
			get { return this.algorithm; }
		}

		/// <summary>
		/// Returns the key bytes held in the BIT STRING.
		/// </summary>
		public byte[] ToBytes()
		{
			if (this.publicKey == null)
				throw new CryptographicException("Public key is missing.");

			return (byte[])this.publicKey.Value.Clone();
		}

		/// <summary>
		/// Returns the DER encoding of the SubjectPublicKeyInfo structure.
		/// </summary>
		public byte[] Encode()
		{
			return Asn1Writer.Encode(this);
		}

		/// <summary>
		/// Returns the modulus and exponent of an RSA key.
		/// </summary>
		public RSAParameters GetRSAParameters()
		{
			CheckAlgorithm(RsaOid);
			RsaPublicKey key = new RsaPublicKey(new Asn1Integer(), new Asn1Integer());
			Asn1Decoder.Decode(key, this.publicKey.Value);
			RSAParameters result = new RSAParameters();
			result.Modulus = Asn1Integer.TrimLeadingZeros(key.Modulus.Value);
			result.Exponent = Asn1Integer.TrimLeadingZeros(key.Exponent.Value);
			return result;
		}

		/// <summary>
		/// Returns the domain parameters and Y of a DSA key.
		/// </summary>
		public DSAParameters GetDSAParameters()
		{
			CheckAlgorithm(DsaOid);
			byte[] domain = GetAlgorithmParameters(this.algorithm);
			if (domain == null)
				throw new CryptographicException("DSA parameters are missing.");

			DSAParameters result = DssParameters.Parse(domain);
			Asn1Integer y = new Asn1Integer();
			Asn1Decoder.Decode(y, this.publicKey.Value);
			result.Y = Asn1Integer.FitToLength(y.Value, result.P.Length, result.P.Length + 1);
			return result;
		}

		private void CheckAlgorithm(string oid)
		{
			if (this.algorithm == null || this.publicKey == null)
				throw new CryptographicException("Public key is missing.");
			if (this.algorithm.Oid.Value != oid)
				throw new CryptographicException("Unexpected key algorithm.");
		}

		/// <summary>
		/// Returns the complete encoding of the parameters element of an algorithm identifier, or null
		/// when it has none.
		/// </summary>
		internal static byte[] GetAlgorithmParameters(AlgorithmIdentifier algorithm)
		{
			AlgorithmParts parts = new AlgorithmParts();
			Asn1Decoder.Decode(parts, Asn1Writer.Encode(algorithm));
			return parts.Parameters;
		}

		/// <summary>
		/// Checks that the key info is complete and that an RSA or DSA key decodes.
		/// </summary>
		internal void vbtzs()
		{
			if (this.algorithm == null || this.publicKey == null)
				throw new CryptographicException("Public key is missing.");

			switch (this.algorithm.Oid.Value)
			{
				case RsaOid:
					GetRSAParameters();
					break;
				case DsaOid:
					GetDSAParameters();
					break;
			}
		}

		void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int index)
		{
			galnovex.kpdfr.jrjjg(galnovex.impwc.nrdnv, type, constructed);
			this.element = new galnovex.hpylg();
			this.element.mukxj(type, constructed, index);
		}

		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int index)
		{
			return ((galnovex.owhmv)this.element).tbfyx(type, constructed, index);
		}

		void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
		{
			((galnovex.owhmv)this.element).izzcn(buffer, offset, count);
		}

		void galnovex.owhmv.bcyuv()
		{
			this.element.bcyuv();
			Asn1Decoder.Decode(this, this.element.qkwyu);
			this.element = null;
		}

		void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
		{
			writer.WriteEncoded(Asn1Writer.Encode(this));
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			this.algorithm = null;
			this.publicKey = null;
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			switch (index)
			{
				case 0:
					this.algorithm = new AlgorithmIdentifier();
					return this.algorithm;
				case 1:
					this.publicKey = new BitStringValue();
					return this.publicKey;
				default:
					return null;
			}
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Object.Finish()
		{
			if (this.algorithm == null)
				throw new CryptographicException("Algorithm not found in public key info.");
			if (this.publicKey == null)
				throw new CryptographicException("Public key not found in public key info.");
		}

		void IAsn1Object.Encode(Asn1Writer writer)
		{
			if (this.algorithm == null || this.publicKey == null)
				throw new CryptographicException("Public key is missing.");

			writer.WriteSequence(new IAsn1Object[] { this.algorithm, this.publicKey });
		}

		/// <summary>
		/// A BIT STRING whose length is a whole number of bytes, as key values are.
		/// </summary>
		internal class BitStringValue : IAsn1Object
		{
			private byte[] content;

			public BitStringValue()
			{
			}

			public BitStringValue(byte[] value)
			{
				this.content = new byte[value.Length + 1];
				Buffer.BlockCopy(value, 0, this.content, 1, value.Length);
			}

			/// <summary>
			/// Gets the bytes of the string without the leading count of unused bits.
			/// </summary>
			public byte[] Value
			{
				get
				{
					byte[] value = new byte[this.content.Length - 1];
					Buffer.BlockCopy(this.content, 1, value, 0, value.Length);
					return value;
				}
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
				if (constructed || (tag != Asn1Tag.BitString && index < Asn1Decoder.ContextSpecificIndex))
					throw new CryptographicException("BIT STRING expected.");
				this.content = new byte[0];
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				return null;
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
				int length = this.content.Length;
				Array.Resize(ref this.content, length + count);
				Buffer.BlockCopy(buffer, offset, this.content, length, count);
			}

			void IAsn1Object.Finish()
			{
				if (this.content.Length == 0)
					throw new CryptographicException("Invalid BIT STRING.");
				if (this.content[0] != 0)
					throw new CryptographicException("Key BIT STRING has unused bits.");
			}

			public void Encode(Asn1Writer writer)
			{
				writer.WritePrimitive(Asn1Tag.BitString, this.content, 0, this.content.Length);
			}
		}

		/// <summary>
		/// The RSAPublicKey SEQUENCE of modulus and public exponent.
		/// </summary>
		private class RsaPublicKey : IAsn1Object
		{
			public readonly Asn1Integer Modulus;
			public readonly Asn1Integer Exponent;
			private bool complete;

			public RsaPublicKey(Asn1Integer modulus, Asn1Integer exponent)
			{
				this.Modulus = modulus;
				this.Exponent = exponent;
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
				Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				switch (index)
				{
					case 0:
						return this.Modulus;
					case 1:
						this.complete = true;
						return this.Exponent;
					default:
						return null;
				}
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
			}

			void IAsn1Object.Finish()
			{
				if (!this.complete)
					throw new CryptographicException("Invalid RSA public key.");
			}

			public void Encode(Asn1Writer writer)
			{
				writer.WriteSequence(new IAsn1Object[] { this.Modulus, this.Exponent });
			}
		}

		/// <summary>
		/// Splits an encoded AlgorithmIdentifier to reach the encoding of its parameters.
		/// </summary>
		private class AlgorithmParts : IAsn1Object
		{
			private Asn1Any oid;
			private Asn1Any parameters;

			public byte[] Parameters
			{
				get { return this.parameters == null ? null : Asn1Writer.Encode(this.parameters); }
			}

			void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
			{
				Asn1Decoder.CheckTag(Asn1Tag.Sequence, tag, constructed);
			}

			IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
			{
				if (index == 1)
				{
					this.parameters = new Asn1Any(index);
					return this.parameters;
				}
				if (index == 0)
				{
					this.oid = new Asn1Any(index);
					return this.oid;
				}
				return null;
			}

			void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
			{
			}

			void IAsn1Object.Finish()
			{
			}

			public void Encode(Asn1Writer writer)
			{
				if (this.parameters == null)
					writer.WriteSequence(new IAsn1Object[] { this.oid });
				else
					writer.WriteSequence(new IAsn1Object[] { this.oid, this.parameters });
			}
		}
	}
}
