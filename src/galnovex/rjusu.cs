/*
 * Discards everything: the level is fixed to Off at construction, every write method is empty, and
 * bbnry is the single shared instance.
 */
using Rebex;

namespace galnovex {
    internal class rjusu : LogWriterBase, lmfev {
        private rjusu() {
            base.Level = LogLevel.Off;
        }

        public void okazy(LogLevel level, string id, string message) {
        }

        public void pmgzg(LogLevel level, string id, string message, byte[] data, int offset, int length) {
        }

        protected override void WriteMessage(string message) {
        }

        public static readonly rjusu bbnry = new rjusu();
    }
}
