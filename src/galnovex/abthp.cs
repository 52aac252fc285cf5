/*
 * Subclass of mfnoe built with kind zfcqq.rhfnk. Its wpged override reads two njvcl values and the
 * next ekxze from an incoming xnlnt, then asks tfcpe.wnibj for a jsmof.
 */
namespace galnovex {
	internal class abthp : mfnoe {
		public abthp(aegoi context, dhicd settings, wvnxt parent) : base(context, parent, settings, zfcqq.rhfnk) {
		}

		protected override enxxq<lygyn> wpged(xnlnt message) {
			// The lygyn is built only from the dvkxt field of the final pair. The wnibj call here
			// passes zfcqq.uvzmw, not the rhfnk kind this class was constructed with.
			return weexc.ynenz(weexc.ynenz(weexc.ounbe(weexc.ounbe(gbidb.beitb(message), (njvcl first) => gbidb.opddg(message), (njvcl first, njvcl second) => new vtily<njvcl, njvcl>(first, second)), (vtily<njvcl, njvcl> pair) => this.yelwm(message), (vtily<njvcl, njvcl> pair, ekxze next) => new cvmea<vtily<njvcl, njvcl>, ekxze>(pair, next)), (cvmea<vtily<njvcl, njvcl>, ekxze> pair) => new baknc<cvmea<vtily<njvcl, njvcl>, ekxze>, jsmof>(pair, this.tfcpe.wnibj(this, zfcqq.uvzmw, this.ikfau))), (baknc<cvmea<vtily<njvcl, njvcl>, ekxze>, jsmof> pair) => new lygyn(pair.dvkxt));
		}
	}
}
