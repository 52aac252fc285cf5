/*
 * Creates ddacc values from given data or empty; faeib does nothing.
 */
namespace galnovex {
internal class xftwb : rfrkf {
	public override ddacc  vndug(twqcv<byte> data) {
		return new ddacc(data);
	}
	public override ddacc  zvdwn() {
		return new ddacc();
	}
	public override void faeib(ddacc value) {
	}
}
}
