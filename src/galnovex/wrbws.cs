/*
 * Builds and parses binary key blobs with a fixed header (kind value, one size byte, three zero
 * bytes) followed by fixed-size blocks: the public coordinates, or a zero block, then the private
 * value when there is one. Writers and readers come in matching pairs: ixiph/nnnjs, znxls/oydjp
 * for encoded private keys, and crccm/aervg for public keys in raw or point form. For kinds
 * outside brainpoolKinds, writers OR a size suffix from GetNistSuffix into the low byte of the
 * kind value, and readers check it. The static tables relate kinds to each other and are never
 * changed after initialization.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal static class wrbws
	{
		/// <summary>
		/// IsBrainpoolKind uses this list to decide whether a kind value carries no size suffix and
		/// takes its curve from GetBrainpoolCurveOid.
		/// </summary>
		private static System.Collections.Generic.List<xgmua> brainpoolKinds = new System.Collections.Generic.List<xgmua>(new xgmua[]
		{
			xgmua.vijco,
			xgmua.coibh,
			xgmua.vozop,
			xgmua.walfv,
			xgmua.oromj,
			xgmua.vxbfz
		});

		private static System.Collections.Generic.List<xgmua> primaryKinds = new System.Collections.Generic.List<xgmua>(new xgmua[]
		{
			xgmua.oromj,
			xgmua.jmzct,
			xgmua.vijco,
			xgmua.coibh
		});

		private static System.Collections.Generic.List<xgmua> secondaryKinds = new System.Collections.Generic.List<xgmua>(new xgmua[]
		{
			xgmua.vxbfz,
			xgmua.opgbu,
			xgmua.vozop,
			xgmua.walfv
		});

		/// <summary>
		/// Sends oromj, coibh and vijco to vijco, and vxbfz, walfv and vozop to vozop; the other
		/// kinds map to themselves.
		/// </summary>
		private static System.Collections.Generic.Dictionary<xgmua, xgmua> firstMappedKinds = new System.Collections.Generic.Dictionary<xgmua, xgmua>
		{
			{
				xgmua.hzfwk,
				xgmua.hzfwk
			},

			{
				xgmua.oromj,
				xgmua.vijco
			},

			{
				xgmua.vxbfz,
				xgmua.vozop
			},

			{
				xgmua.coibh,
				xgmua.vijco
			},

			{
				xgmua.vijco,
				xgmua.vijco
			},

			{
				xgmua.walfv,
				xgmua.vozop
			},

			{
				xgmua.vozop,
				xgmua.vozop
			},

			{
				xgmua.opgbu,
				xgmua.opgbu
			},

			{
				xgmua.jmzct,
				xgmua.jmzct
			}
		};

		/// <summary>
		/// Sends oromj, coibh and vijco to coibh, and vxbfz, walfv and vozop to vozop.
		/// </summary>
		private static System.Collections.Generic.Dictionary<xgmua, xgmua> secondMappedKinds = new System.Collections.Generic.Dictionary<xgmua, xgmua>
		{
			{
				xgmua.hzfwk,
				xgmua.hzfwk
			},

			{
				xgmua.oromj,
				xgmua.coibh
			},

			{
				xgmua.vxbfz,
				xgmua.vozop
			},

			{
				xgmua.coibh,
				xgmua.coibh
			},

			{
				xgmua.vijco,
				xgmua.coibh
			},

			{
				xgmua.walfv,
				xgmua.vozop
			},

			{
				xgmua.vozop,
				xgmua.vozop
			},

			{
				xgmua.opgbu,
				xgmua.opgbu
			},

			{
				xgmua.jmzct,
				xgmua.jmzct
			}
		};

		/// <summary>
		/// Reduces coibh and vijco to oromj, and walfv and vozop to vxbfz.
		/// </summary>
		private static System.Collections.Generic.Dictionary<xgmua, xgmua> baseKinds = new System.Collections.Generic.Dictionary<xgmua, xgmua>
		{
			{
				xgmua.hzfwk,
				xgmua.hzfwk
			},

			{
				xgmua.oromj,
				xgmua.oromj
			},

			{
				xgmua.vxbfz,
				xgmua.vxbfz
			},

			{
				xgmua.coibh,
				xgmua.oromj
			},

			{
				xgmua.vijco,
				xgmua.oromj
			},

			{
				xgmua.walfv,
				xgmua.vxbfz
			},

			{
				xgmua.vozop,
				xgmua.vxbfz
			},

			{
				xgmua.opgbu,
				xgmua.opgbu
			},

			{
				xgmua.jmzct,
				xgmua.jmzct
			}
		};

		/// <summary>
		/// A symmetric pairing: each entry's value maps back to its key, so applying uhtlx twice
		/// returns the starting kind.
		/// </summary>
		private static System.Collections.Generic.Dictionary<xgmua, xgmua> counterpartKinds = new System.Collections.Generic.Dictionary<xgmua, xgmua>
		{
			{
				xgmua.hzfwk,
				xgmua.hzfwk
			},

			{
				xgmua.oromj,
				xgmua.vxbfz
			},

			{
				xgmua.vxbfz,
				xgmua.oromj
			},

			{
				xgmua.coibh,
				xgmua.walfv
			},

			{
				xgmua.vijco,
				xgmua.vozop
			},

			{
				xgmua.walfv,
				xgmua.coibh
			},

			{
				xgmua.vozop,
				xgmua.vijco
			},

			{
				xgmua.opgbu,
				xgmua.jmzct
			},

			{
				xgmua.jmzct,
				xgmua.opgbu
			}
		};

		public static xgmua uhtlx(this xgmua kind)
		{
			// The dictionary indexer throws KeyNotFoundException for any kind not listed; the same
			// holds for the three lookups below.
			return wrbws.counterpartKinds[kind];
		}

		public static xgmua vihsi(this xgmua kind)
		{
			return wrbws.baseKinds[kind];
		}

		public static xgmua nrvyk(this xgmua kind)
		{
			return wrbws.firstMappedKinds[kind];
		}

		public static xgmua blnfd(this xgmua kind)
		{
			return wrbws.secondMappedKinds[kind];
		}

		public static bool ejjmr(this xgmua kind)
		{
			return wrbws.primaryKinds.Contains(kind);
		}

		public static bool ryeix(this xgmua kind)
		{
			return wrbws.secondaryKinds.Contains(kind);
		}

		public static byte[] ixiph(byte[] privateKey, byte[] publicKey, xgmua kind, int keySize)
		{
			// The private value is normalized through xerje before its length is compared with
			// keySize.
			privateKey = xerje.regwc(privateKey).ptqmn;
			byte[] zeros = new byte[keySize];
			if (publicKey == null)
			{
				// A missing public key is written as keySize zero bytes, so the blob length stays
				// 8 + 3 × keySize.
				publicKey = zeros;
			}
			else if (publicKey.Length != keySize)
			{
				throw new CryptographicException("Unsupported public key size.");
			}
			if (privateKey.Length != keySize)
			{
				throw new CryptographicException("Unsupported private key size.");
			}
			// The layout is header, public block, zero block, private block; nnnjs reads it back
			// in that order.
			ddacc writer = new ddacc();
			writer.hgher((int)kind);
			writer.knwvg((byte)privateKey.Length);
			writer.knwvg(0);
			writer.knwvg(0);
			writer.knwvg(0);
			writer.cbysd(publicKey);
			writer.cbysd(zeros);
			writer.cbysd(privateKey);
			return writer.yaxan();
		}

		public static void nnnjs(byte[] blob, out byte[] privateKey, out byte[] publicKey)
		{
			ddacc reader = new ddacc(blob);
			// Only vijco and vozop are accepted, so blobs that ixiph writes with other kinds are
			// rejected here.
			xgmua kind = (xgmua)reader.kraab();
			switch (kind)
			{
			case xgmua.vijco:
			case xgmua.vozop:
			{
				int size = reader.pdokr();
				reader.mbtyp(3);
				// The header takes 8 bytes and there are three blocks of size bytes, so for size
				// 32 the blob must be 104 bytes.
				int expectedLength = 8 + size * 3;
				if (blob.Length != expectedLength)
				{
					throw new CryptographicException("Unexpected EC key blob length.");
				}
				publicKey = new byte[size];
				reader.rpxrz(publicKey, 0, size);
				// Covers the middle block, which ixiph fills with zeros; eqvnt gets the block
				// length and a factory for the error to raise.
				reader.eqvnt(size, () => new CryptographicException("Unexpected EC key blob data."));
				privateKey = new byte[size];
				reader.rpxrz(privateKey, 0, size);
				privateKey = new xerje(privateKey).zqglx();
				return;
			}
			default:
				throw new CryptographicException("Unsupported EC private key blob.");
			}
		}

		private static bool IsBrainpoolKind(xgmua kind)
		{
			return wrbws.brainpoolKinds.Contains(kind);
		}

		public static byte[] znxls(byte[] encodedKey, xgmua kind, int keySize)
		{
			sugic key = new sugic();
			kpdfr.euagg(key, encodedKey);
			byte[] privateValue = key.tehek.ptqmn;
			int size = privateValue.Length;
			// The suffix is computed before the keySize check, so a size other than 32, 48 or 66
			// fails here with "Invalid EC key size" for non-brainpool kinds.
			byte suffix = (!wrbws.IsBrainpoolKind(kind)) ? wrbws.GetNistSuffix(size, true) : (byte)0;
			if (size != keySize)
			{
				throw new CryptographicException("Unsupported EC key size.");
			}
			byte[] publicPoint = null;
			if (key.pzwns != null)
			{
				publicPoint = key.pzwns.sqhje;
				if (publicPoint.Length == 0)
				{
					throw new CryptographicException("Invalid EC public key.");
				}
				// Only a point whose first byte is 4, followed by both coordinates, is accepted,
				// which is why its length must be 2 × size + 1.
				if (publicPoint[0] != 4)
				{
					throw new CryptographicException("Unsupported EC key.");
				}
				if (publicPoint.Length != privateValue.Length * 2 + 1)
				{
					throw new CryptographicException("Unexpected EC public key size.");
				}
			}
			ddacc writer = new ddacc();
			writer.hgher((int)kind | suffix);
			writer.knwvg((byte)privateValue.Length);
			writer.knwvg(0);
			writer.knwvg(0);
			writer.knwvg(0);
			if (publicPoint != null)
			{
				// Drops the leading 4 byte; oydjp restores it when reading.
				writer.zcjxy(publicPoint, 1, publicPoint.Length - 1);
			}
			else
			{
				// Without a public point the coordinate area is filled with zeros, keeping the
				// blob at 8 + 3 × keySize bytes.
				writer.bhjqm(0, keySize * 2);
			}
			writer.cbysd(privateValue);
			return writer.yaxan();
		}

		public static byte[] oydjp(byte[] blob)
		{
			ddacc reader = new ddacc(blob);
			int magic = reader.kraab();
			// Masking with 4294967040 clears the low 8 bits, removing the suffix: a magic of jmzct
			// | 50 gives back jmzct when jmzct's low byte is zero.
			xgmua kind = (xgmua)(int)(magic & 4294967040L);
			int size = reader.pdokr();
			reader.mbtyp(3);
			string curveOid;
			// The full magic is tested, since brainpool kinds are written without a suffix and
			// must match the list exactly.
			if (!wrbws.IsBrainpoolKind((xgmua)magic))
			{
				if (kind != xgmua.jmzct && kind != xgmua.opgbu)
				{
					throw new CryptographicException("Unsupported EC private key blob.");
				}
				byte suffix = wrbws.GetNistSuffix(size, true);
				// For size 48 the expected private suffix is 52, so a blob written as a public key
				// (suffix 51) fails here.
				if ((magic & 255) != (int)suffix)
				{
					throw new CryptographicException("Unsupported EC private key blob.");
				}
				curveOid = wrbws.GetNistCurveOid(size);
			}
			else
			{
				curveOid = wrbws.GetBrainpoolCurveOid(size);
			}
			byte[] publicPoint = new byte[1 + size * 2];
			publicPoint[0] = 4;
			reader.rpxrz(publicPoint, 1, size * 2);
			byte[] privateValue = new byte[size];
			reader.rpxrz(privateValue, 0, size);
			// After all fields are read, aqqzp and eyniv must agree, or the blob is rejected for
			// unexpected data.
			if (reader.aqqzp != reader.eyniv)
			{
				throw new CryptographicException("Unexpected EC private key blob data.");
			}
			return gqxtn.gelyr(new sugic(privateValue, publicPoint, (ObjectIdentifier)curveOid));
		}

		private static string GetBrainpoolCurveOid(int size)
		{
			string result;
			// Accepts only 32, 48 or 64 bytes; any other size throws.
			if (size != 32)
			{
				if (size != 48)
				{
					if (size != 64)
					{
						throw new CryptographicException("Invalid EC key size.");
					}
					result = "1.3.36.3.3.2.8.1.1.13";
				}
				else
				{
					result = "1.3.36.3.3.2.8.1.1.11";
				}
			}
			else
			{
				result = "1.3.36.3.3.2.8.1.1.7";
			}
			return result;
		}

		private static string GetNistCurveOid(int size)
		{
			string result;
			// Accepts 32, 48 or 66 bytes, the same sizes GetNistSuffix allows.
			if (size != 32)
			{
				if (size != 48)
				{
					if (size != 66)
					{
						throw new CryptographicException("Invalid EC key size.");
					}
					result = "1.3.132.0.35";
				}
				else
				{
					result = "1.3.132.0.34";
				}
			}
			else
			{
				result = "1.2.840.10045.3.1.7";
			}
			return result;
		}

		public static byte[] crccm(byte[] publicKey, xgmua kind, int keySize, bool raw)
		{
			int size;
			byte suffix;
			if (raw)
			{
				// In raw mode the size is the key's own length and the suffix is always 0,
				// whatever the kind.
				size = publicKey.Length;
				suffix = 0;
			}
			else
			{
				// In point form the size comes from usbtr.eiawa, and the suffix comes from the
				// public-key half of GetNistSuffix.
				size = usbtr.eiawa(publicKey);
				suffix = ((!wrbws.IsBrainpoolKind(kind)) ? wrbws.GetNistSuffix(size, false) : (byte)0);
			}
			if (size != keySize)
			{
				throw new CryptographicException("Unsupported EC key size.");
			}
			ddacc writer = new ddacc();
			writer.hgher((int)kind | suffix);
			writer.knwvg((byte)size);
			writer.knwvg(0);
			writer.knwvg(0);
			writer.knwvg(0);
			if (raw)
			{
				writer.cbysd(publicKey);
				// Pads the raw key with keySize zero bytes so the coordinate area is 2 × keySize
				// bytes, as in point form.
				byte[] zeros = new byte[keySize];
				writer.cbysd(zeros);
			}
			else
			{
				writer.zcjxy(publicKey, 1, publicKey.Length - 1);
			}
			publicKey = writer.yaxan();
			return publicKey;
		}

		public static byte[] aervg(byte[] blob, bool raw)
		{
			ddacc reader = new ddacc(blob);
			int magic = reader.kraab();
			int size = reader.pdokr();
			reader.mbtyp(3);
			// The suffix check mirrors oydjp but uses the public-key suffix, so private-key blobs
			// are rejected here.
			if (!wrbws.IsBrainpoolKind((xgmua)magic))
			{
				xgmua kind = (xgmua)(int)(magic & 4294967040L);
				if (kind != xgmua.jmzct && kind != xgmua.opgbu)
				{
					throw new CryptographicException("Unsupported EC public key blob.");
				}
				byte suffix = wrbws.GetNistSuffix(size, false);
				if ((magic & 255) != (int)suffix)
				{
					throw new CryptographicException("Unsupported EC public key blob.");
				}
			}
			byte[] result;
			if (raw)
			{
				result = new byte[size];
				reader.rpxrz(result, 0, size);
				// In raw mode the second block must pass eqvnt, matching the zero padding crccm
				// writes.
				reader.eqvnt(size, () => new CryptographicException("Unexpected EC key blob data."));
			}
			else
			{
				result = new byte[1 + size * 2];
				result[0] = 4;
				reader.rpxrz(result, 1, size * 2);
			}
			if (reader.aqqzp != reader.eyniv)
			{
				throw new CryptographicException("Unexpected EC public key blob data.");
			}
			return result;
		}

		public static bool mhcff(byte[] blob)
		{
			// Reads only the leading kind value; a suffixed kind value never matches unless it
			// equals a list entry exactly.
			return wrbws.IsBrainpoolKind((xgmua)new ddacc(blob).kraab());
		}

		/// <summary>
		/// Maps sizes 32, 48 and 66 to indexes 1, 3 and 5 and adds 1 for private keys, so public
		/// suffixes are odd and private ones even: size 66 private gives 6 + 48 = 54.
		/// </summary>
		private static byte GetNistSuffix(int size, bool isPrivate)
		{
			int index;
			switch (size)
			{
			case 32:
				index = 1;
				break;
			case 48:
				index = 3;
				break;
			case 66:
				index = 5;
				break;
			default:
				throw new CryptographicException("Invalid EC key size.");
			}
			if (isPrivate)
			{
				index++;
			}
			return (byte)(index + 48);
		}
	}
}
