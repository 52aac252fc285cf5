/*
 * Extension methods that write into a ddacc: eltkf sends three hmjek members through knwvg in a
 * fixed order, and zdcua writes a byte sequence part by part.
 */
namespace galnovex {
    internal static class nabgr {
        public static void eltkf(this ddacc p0, hmjek p1) {
            p0.knwvg(p1.tpimo);
            p0.knwvg(p1.fvdlk);
            p0.knwvg(p1.zizaw);
        }
        public static void zdcua(this ddacc p0, twqcv<byte> p1) {
            if(p1.uvgli) {
                return;
            }
            if(p1.aiiww) {
                p0.zcjxy(p1.yqnzg, p1.yuhze, p1.Length);
                return;
            }
            // Otherwise each part in elcvz is written in order, recursing through nested parts.
            foreach(var b in p1.elcvz)
                zdcua(p0, b);
        }
    }
}
