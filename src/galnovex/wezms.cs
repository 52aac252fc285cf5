/*
 * Keeps, for each cipher suite, the AEAD sizes (nonce, tag, block, key) and the factories that
 * build sealers and openers. Every public create method checks its key holder (gdxzf on jpzyn,
 * ytibc on nxawb), takes its key bytes, and goes through aromr for sealers or crxri for openers.
 * Overloads without an nruyv build one from the suite's block and tag sizes. The suites reported
 * as supported are the keys of the sealer dictionary. Dispose clears both factory dictionaries and
 * sets the flag that gxfqk checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal class wezms : fcllx, qfapi, wrzyh, IDisposable, ersez, abssx, ntscc
	{
		private const string yyqkc = "Unsupported AEAD in the CipherSuite: {0}";

		private readonly Dictionary<StandardCipherSuite, hfpud> blockSizes;

		private readonly Dictionary<StandardCipherSuite, jwnpb> tagSizes;

		private readonly Dictionary<StandardCipherSuite, Func<StandardCipherSuite, twqcv<byte>, nruyv, yguvg>> openerFactories;

		private readonly Dictionary<StandardCipherSuite, Func<StandardCipherSuite, twqcv<byte>, nruyv, qphye>> sealerFactories;

		private readonly Dictionary<StandardCipherSuite, jamgf> nonceSizes;

		private readonly Dictionary<StandardCipherSuite, etggo> keySizes;

		private bool disposed;

		public wezms()
		{
			// Nonce, tag and block sizes are the same for all three suites; the first two share
			// one instance, and the third has its own equal one.
			jamgf nonceSize = new jamgf(12);
			nonceSizes = new Dictionary<StandardCipherSuite, jamgf>
			{
				{
					(StandardCipherSuite)4865,
					nonceSize
				},
				{
					(StandardCipherSuite)4866,
					nonceSize
				},
				{
					(StandardCipherSuite)4867,
					new jamgf(12)
				}
			};
			jwnpb tagSize = new jwnpb(16);
			tagSizes = new Dictionary<StandardCipherSuite, jwnpb>
			{
				{
					(StandardCipherSuite)4865,
					tagSize
				},
				{
					(StandardCipherSuite)4866,
					tagSize
				},
				{
					(StandardCipherSuite)4867,
					new jwnpb(16)
				}
			};
			hfpud blockSize = new hfpud(16);
			blockSizes = new Dictionary<StandardCipherSuite, hfpud>
			{
				{
					(StandardCipherSuite)4865,
					blockSize
				},
				{
					(StandardCipherSuite)4866,
					blockSize
				},
				{
					(StandardCipherSuite)4867,
					new hfpud(16)
				}
			};
			// Key size is the only table that differs: 128 for 4865 and 256 for 4866 and 4867.
			keySizes = new Dictionary<StandardCipherSuite, etggo>
			{
				{
					(StandardCipherSuite)4865,
					new etggo(128)
				},
				{
					(StandardCipherSuite)4866,
					new etggo(256)
				},
				{
					(StandardCipherSuite)4867,
					new etggo(256)
				}
			};
			// 4865 and 4866 share the AES-GCM factories and 4867 uses the ChaCha ones, both here
			// and in the opener table.
			sealerFactories = new Dictionary<StandardCipherSuite, Func<StandardCipherSuite, twqcv<byte>, nruyv, qphye>>
			{
				{
					(StandardCipherSuite)4865,
					CreateAesGcmSealer
				},
				{
					(StandardCipherSuite)4866,
					CreateAesGcmSealer
				},
				{
					(StandardCipherSuite)4867,
					CreateChaChaSealer
				}
			};
			openerFactories = new Dictionary<StandardCipherSuite, Func<StandardCipherSuite, twqcv<byte>, nruyv, yguvg>>
			{
				{
					(StandardCipherSuite)4865,
					CreateAesGcmOpener
				},
				{
					(StandardCipherSuite)4866,
					CreateAesGcmOpener
				},
				{
					(StandardCipherSuite)4867,
					CreateChaChaOpener
				}
			};
			disposed = false;
		}

		public virtual etggo odpph(StandardCipherSuite p0)
		{
			gxfqk();
			// The size lookups use the indexer, so an unknown suite throws KeyNotFoundException
			// here, while the factory paths throw Tls13Exception.
			return keySizes[p0];
		}

		public virtual bool psced(StandardCipherSuite p0)
		{
			gxfqk();
			return sealerFactories.ContainsKey(p0);
		}

		public virtual jamgf vumkc(StandardCipherSuite p0)
		{
			gxfqk();
			return nonceSizes[p0];
		}

		public virtual hfpud wreiy(StandardCipherSuite p0)
		{
			gxfqk();
			return blockSizes[p0];
		}

		public virtual twqcv<StandardCipherSuite> cexyy()
		{
			gxfqk();
			// Lists the keys of the sealer table, so a suite that had only an opener would not
			// appear.
			return (twqcv<StandardCipherSuite>)sealerFactories.Keys.ToArray();
		}

		public virtual jwnpb vfkpa(StandardCipherSuite p0)
		{
			gxfqk();
			return tagSizes[p0];
		}

		public void Dispose()
		{
			// Only the first call clears the factories; laptf runs before the flag is set.
			if (!disposed)
			{
				laptf(p0: true);
				disposed = true;
			}
		}

		/// <summary>
		/// Sealer path for a jpzyn key with caller-supplied parameters; psoaf returns the same
		/// aromr result as qphye, and the one-argument overloads let xhzmz build the parameters.
		/// </summary>
		public tdwls yomsw(StandardCipherSuite p0, jpzyn p1, nruyv p2)
		{
			gxfqk();
			p1.gdxzf();
			return aromr(p0, p1.fujxk, p2);
		}

		public tdwls txxfm(StandardCipherSuite p0, jpzyn p1)
		{
			gxfqk();
			p1.gdxzf();
			return xhzmz(p0, p1.fujxk);
		}

		public qphye psoaf(StandardCipherSuite p0, jpzyn p1, nruyv p2)
		{
			gxfqk();
			p1.gdxzf();
			return aromr(p0, p1.fujxk, p2);
		}

		public qphye catmu(StandardCipherSuite p0, jpzyn p1)
		{
			gxfqk();
			p1.gdxzf();
			return xhzmz(p0, p1.fujxk);
		}

		/// <summary>
		/// The nxawb overloads mirror the jpzyn ones, using ytibc and ywikv instead of gdxzf and
		/// fujxk.
		/// </summary>
		public lfcdq naray(StandardCipherSuite p0, nxawb p1, nruyv p2)
		{
			gxfqk();
			p1.ytibc();
			return aromr(p0, p1.ywikv, p2);
		}

		public lfcdq aupum(StandardCipherSuite p0, nxawb p1)
		{
			gxfqk();
			p1.ytibc();
			return xhzmz(p0, p1.ywikv);
		}

		public qphye nthdc(StandardCipherSuite p0, nxawb p1, nruyv p2)
		{
			gxfqk();
			p1.ytibc();
			return aromr(p0, p1.ywikv, p2);
		}

		public qphye dxkwr(StandardCipherSuite p0, nxawb p1)
		{
			gxfqk();
			p1.ytibc();
			return xhzmz(p0, p1.ywikv);
		}

		/// <summary>
		/// Opener path: crxri with parameters from the caller, or csswq building them from the
		/// suite.
		/// </summary>
		public ghkqq vqmaf(StandardCipherSuite p0, jpzyn p1, nruyv p2)
		{
			gxfqk();
			p1.gdxzf();
			return crxri(p0, p1.fujxk, p2);
		}

		/// <summary>
		/// This overload and rpicr do not call gxfqk themselves; csswq runs it before creating the
		/// parameters.
		/// </summary>
		public ghkqq hxujc(StandardCipherSuite p0, jpzyn p1)
		{
			p1.gdxzf();
			return csswq(p0, p1.fujxk);
		}

		public yguvg pckar(StandardCipherSuite p0, jpzyn p1, nruyv p2)
		{
			gxfqk();
			p1.gdxzf();
			return crxri(p0, p1.fujxk, p2);
		}

		public yguvg rpicr(StandardCipherSuite p0, jpzyn p1)
		{
			p1.gdxzf();
			return csswq(p0, p1.fujxk);
		}

		public dcyge joxur(StandardCipherSuite p0, nxawb p1, nruyv p2)
		{
			gxfqk();
			p1.ytibc();
			return crxri(p0, p1.ywikv, p2);
		}

		public dcyge xgvaj(StandardCipherSuite p0, nxawb p1)
		{
			gxfqk();
			p1.ytibc();
			return csswq(p0, p1.ywikv);
		}

		public yguvg zafjy(StandardCipherSuite p0, nxawb p1, nruyv p2)
		{
			gxfqk();
			p1.ytibc();
			return crxri(p0, p1.ywikv, p2);
		}

		public yguvg fvneb(StandardCipherSuite p0, nxawb p1)
		{
			gxfqk();
			p1.ytibc();
			return csswq(p0, p1.ywikv);
		}

		protected virtual qphye aromr(StandardCipherSuite p0, twqcv<byte> p1, nruyv p2)
		{
			// A failed lookup raises Tls13Exception naming the suite; otherwise the factory
			// receives the suite, the key bytes and the parameters.
			if (!sealerFactories.TryGetValue(p0, out var value))
			{
				throw new Tls13Exception(vsbil.yaxws("Unsupported AEAD in the CipherSuite: {0}", p0));
			}
			return value(p0, p1, p2);
		}

		protected qphye xhzmz(StandardCipherSuite p0, twqcv<byte> p1)
		{
			// No gxfqk here; callers run it first, and wreiy and vfkpa inside CreateParameters
			// check it again.
			nruyv p2 = CreateParameters(p0);
			return aromr(p0, p1, p2);
		}

		protected virtual yguvg crxri(StandardCipherSuite p0, twqcv<byte> p1, nruyv p2)
		{
			if (!openerFactories.TryGetValue(p0, out var value))
			{
				throw new Tls13Exception(vsbil.yaxws("Unsupported AEAD in the CipherSuite: {0}", p0));
			}
			return value(p0, p1, p2);
		}

		protected virtual yguvg csswq(StandardCipherSuite p0, twqcv<byte> p1)
		{
			gxfqk();
			nruyv p2 = CreateParameters(p0);
			return crxri(p0, p1, p2);
		}

		protected void laptf(bool p0)
		{
			if (p0)
			{
				sealerFactories.Clear();
				openerFactories.Clear();
			}
		}

		protected virtual void gxfqk()
		{
			if (disposed)
			{
				mvphh.vatvz(GetType());
			}
		}

		private nruyv CreateParameters(StandardCipherSuite p0)
		{
			hfpud p2 = wreiy(p0);
			jwnpb p1 = vfkpa(p0);
			// nruyv takes the block size first and the tag size second.
			return new nruyv(p2, p1);
		}

		private static yguvg CreateAesGcmOpener(StandardCipherSuite p0, twqcv<byte> p1, nruyv p2)
		{
			// The AES-GCM factories pass both nruyv sizes as ints to wlddy; the ChaCha factories
			// use only the key bytes.
			return new yguvg(wlddy.kznex(p1.ladlc(), (int)p2.kiaqs, (int)p2.fsabl));
		}

		private static qphye CreateAesGcmSealer(StandardCipherSuite p0, twqcv<byte> p1, nruyv p2)
		{
			return new qphye(wlddy.yrndo(p1.ladlc(), (int)p2.kiaqs, (int)p2.fsabl));
		}

		private static qphye CreateChaChaSealer(StandardCipherSuite p0, twqcv<byte> p1, nruyv p2)
		{
			return new qphye(new zsdzb(p1.ladlc()));
		}

		private static yguvg CreateChaChaOpener(StandardCipherSuite p0, twqcv<byte> p1, nruyv p2)
		{
			return new yguvg(new pmaak(p1.ladlc()));
		}
	}
}
