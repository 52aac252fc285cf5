/*
 * Builds handler delegates that take an incoming item and a control object and return a result
 * paired with njvcl.hxcng. The two flag-taking factories also call control.ezgsh() when
 * statefulRecordLayer is set. A predicate tests whether a record carries a client-hello header.
 */
namespace galnovex
{
	internal static class excpm
	{
		public static System.Func<ztsuh, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> uymps(bool statefulRecordLayer)
		{
			return (x, _, control) =>
			{
				var result = new wahgh(x);
				// ezgsh is called only after the wahgh result is built, and only for a stateful
				// record layer.
				if (statefulRecordLayer)
					control.ezgsh();

				return sycfb.rkstu(njvcl.hxcng, weexc.xpkin<yuvyt>(result));
			};
		}

		public static System.Func<nfyxl, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> awvul(bool statefulRecordLayer)
		{
			return (x, _, control) =>
			{
				yuvyt result = control.xmbxg as lyncd;
				if (statefulRecordLayer)
					control.ezgsh();

				return sycfb.rkstu(njvcl.hxcng, weexc.jelqm<yuvyt>(result));
			};
		}

		public static System.Func<lygyn, njvcl, evwxl, rwnod<njvcl, enxxq<yuvyt>>> ncyik() =>
			(x, _, control) =>
			{
				var listener = control.xmbxg as swaka;
				var rl = listener as fvbxk;

				rl.fglpa.Add(x);

				// When iaifl exceeds 1, zsfvj is called and an empty sequence goes through mpclb
				// instead of a single result. At 1 or below, rl itself is returned.
				if (listener.iaifl > 1)
				{
					listener.zsfvj();

					return sycfb.mpclb(njvcl.hxcng, System.Linq.Enumerable.Empty<enxxq<yuvyt>>());
				}
				else
					return sycfb.rkstu(njvcl.hxcng, weexc.jelqm<yuvyt>(rl));
			};

		public static bool IsHeaderOnClientHello(enxxq<nfyxl> arg, evwxl _)
		{
			// With upylm set, the answer comes from spvvk.cqhom. Otherwise it comes from the
			// plaintext's buovj and lyxka values.
			if (arg.upylm)
			{
				var record = arg.spvvk;
				return record.cqhom;
			}
			else
			{
				var plaintext = arg.oxhih;
				return plaintext.buovj == mvaww.rqqst && plaintext.lyxka == idujr.ckfrg;
			}
		}
	}
}
