/*
 * Base for abthp, with zfcqq.uvzmw as the default kind. zzqyh reads the next ekxze through yelwm,
 * then requests a jsmof with kind zfcqq.detwk, keeping only dcaoa.
 */
namespace galnovex {
	internal class mfnoe : wvnxt {
		public mfnoe(aegoi context, wvnxt parent, dhicd settings, zfcqq kind = zfcqq.uvzmw) : base(context, settings, parent, kind) {
		}

		protected override enxxq<lygyn> zzqyh(jlsbz message) {
			return weexc.ynenz(weexc.ynenz(this.yelwm(message), (ekxze next) => new vnoui<ekxze, jsmof>(next, this.tfcpe.wnibj(this, zfcqq.detwk, this.ikfau))), (vnoui<ekxze, jsmof> pair) => new lygyn(pair.dcaoa));
		}
	}
}
