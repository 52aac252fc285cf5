/*
 * Presents one directory of another store as a store of its own. Each member maps its incoming
 * path with ToInnerPath, which puts the base directory in front, and forwards the call to the
 * gnpgt store. The constructor splits a UNC server prefix off basePath, passes the rest through
 * the inner options' vhkpo and trims trailing aizps characters; ToInnerPath puts the prefix back
 * at the end. nnbky reports the options built by CreateOptions, while GetInnerOptions and
 * GetLocalFile use the inner store's options.
 */
namespace galnovex
{
    using System;

    // This filestore represents a subdirectory of an existing file store.
    internal class SubdirectoryFileStore : rilnk
    {
        /// <summary>
        /// uncPrefix stays empty for a non-UNC base, so prepending it in ToInnerPath changes
        /// nothing in that case.
        /// </summary>
        private readonly string uncPrefix;
        private readonly string basePath;
        private readonly gnpgt store;
        private readonly skrwo innerOptions;
        private readonly skrwo options;

        public SubdirectoryFileStore(string basePath, gnpgt store)
        {
            this.store = store;
            this.innerOptions = store.nnbky();
            this.options = SubdirectoryFileStore.CreateOptions(this.innerOptions);
            // Example: "\\server\share\dir" finds the backslash before "share", giving uncPrefix
            // "\\server" and basePath "\share\dir"; "\\server" alone has no further backslash and
            // is rejected.
            if (basePath.StartsWith("\\\\")) {
                int k = basePath.IndexOf('\\', 2);
                if (k < 0)
                    throw new ArgumentException("Invalid UNC path.", "basePath");

                this.uncPrefix = basePath.Substring(0, k);
                basePath = basePath.Substring(k);
                if (this.uncPrefix.Substring(2) == string.Empty || this.uncPrefix.Substring(2) == "?" || basePath == string.Empty)
                    throw new ArgumentException("Invalid UNC path.", "basePath");
            }
            else
                this.uncPrefix = string.Empty;

            // After this trim, basePath never ends with aizps.
            this.basePath = this.innerOptions.vhkpo(basePath).TrimEnd(new char[] {this.innerOptions.aizps});
        }

        private string ToInnerPath(string path, bool throwOnInvalid)
        {
            path = this.options.eqhdf(path, "");
            // After eqhdf, only paths that start with '/' are accepted; others either throw ystob
            // with itybv.ghixo or return null, depending on throwOnInvalid.
            if (path.Length == 0 || path[0] != '/') {
                if (throwOnInvalid)
                    throw new ystob(itybv.ghixo);
                return null;
            }

            // The root maps to basePath itself. A bare drive such as "C:", or an empty basePath,
            // gets "/" appended, so "C:" becomes "C:/" and names the drive root rather than the
            // drive's current directory.
            if (path == "/") {
                path = this.basePath;
                if (path.Length == 2 && path[1] == ':' || path.Length == 0)
                    path += "/";
            }
            else {
                // Any other path goes through the inner options' vhkpo and is appended to
                // basePath.
                path = this.innerOptions.vhkpo(path);
                path = this.basePath + path;
            }
            // The UNC prefix is restored last, so the inner store receives the full server path.
            return this.uncPrefix + path;
        }

        public override wtyes dmhdt(string path)
        {
            string p = this.ToInnerPath(path, false);
            if (p == null)
                return null;

            // This is the only member that returns null for an invalid path instead of throwing.
            // For the root, the result's ugcua is set to ".".
            wtyes st = this.store.dmhdt(p);
            if (st != null && path == "/")
                st.ugcua = ".";
            return st;
        }

        public override nyrvn bsyfm(string path, string mask)
        {
            path = this.ToInnerPath(path, true);
            return this.store.bsyfm(path, mask);
        }

        public override zezth oypvy(string path, gxxyw mode, srema access)
        {
            path = this.ToInnerPath(path, true);
            return this.store.oypvy(path, mode, access);
        }

        public override void evnzp(string path)
        {
            path = this.ToInnerPath(path, true);
            this.store.evnzp(path);
        }

        public override void mbigm(string path)
        {
            path = this.ToInnerPath(path, true);
            this.store.mbigm(path);
        }

        public override void nkpww(string path)
        {
            path = this.ToInnerPath(path, true);
            this.store.nkpww(path);
        }

        public override void oirxd(string path, wtyes info)
        {
            path = this.ToInnerPath(path, true);
            this.store.oirxd(path, info);
        }

        public override void vpvez(string sourcePath, string targetPath)
        {
            // Copy and rename reject the root as the source before any translation; the target
            // path is only checked by ToInnerPath.
            if (sourcePath == "/")
                throw new ystob(itybv.xxwxu, "Cannot copy root directory.");

            sourcePath = this.ToInnerPath(sourcePath, true);
            targetPath = this.ToInnerPath(targetPath, true);
            this.store.vpvez(sourcePath, targetPath);
        }

        public override void wothv(string sourcePath, string targetPath)
        {
            if (sourcePath == "/")
                throw new ystob(itybv.xxwxu, "Cannot rename root directory.");

            sourcePath = this.ToInnerPath(sourcePath, true);
            targetPath = this.ToInnerPath(targetPath, true);
            this.store.wothv(sourcePath, targetPath);
        }

        public override skrwo nnbky()
        {
            return this.options;
        }

        public skrwo GetInnerOptions()
        {
            return this.innerOptions;
        }

        /// <summary>
        /// Builds this store's options from the inner ones: '/' is always the first and third
        /// argument, and s is '\' whenever the inner iehiq or aizps is '\'. Flag o starts as
        /// inner.uwixk; it is forced false with '\' and otherwise kept only when esopr() contains
        /// no '\'.
        /// </summary>
        private static skrwo CreateOptions(skrwo inner)
        {
            const char k = '\\'; // windows directory separator
            const char r = '/'; // unix directory separator

            // Detect whether the base file store uses windows directory separators.
            var s = inner.iehiq == k || inner.aizps == k ? k : r;

            var p = inner.esopr();
            var q = Array.IndexOf(p, k) < 0;
            var o = inner.uwixk;
            // Example: an inner store with '/' separators, uwixk true and no '\' in esopr keeps o
            // true; if uwixk is false, o is false.
            if (o) {
                if (s == k) {
                    o = false;
                }
                else {
                    o = q;
                }
            }
            // d starts from the esopr() characters. Each of '|', the codes 0 to 31 and ':' goes to
            // nfvgm only when ywxic returns false for it.
            var d = dvpkv.viiwn<char>(8);
            d.sgxsh(eyczm.tvtvz(p));
            // Enforce some limitations of Windows.
            if (!d.ywxic('|'))
                d.nfvgm('|');

            for (int i = 0; i < 32; i++) {
                var ch = (char)i;
                if (!d.ywxic(ch))
                    d.nfvgm(ch);
            }

            // ":" is an invalid character for file names on Windows and DOS.
            if (!d.ywxic(':'))
                d.nfvgm(':');
            // '\' goes to nfvgm only when o is false and the separator is '/'; with '\' as the
            // separator it is never added.
            if (!o && s != k)
                d.nfvgm(k);
            // The result keeps the inner tqlgb and lpays values and passes the collected
            // characters through icbdu.
            return new skrwo(r, s, r, inner.tqlgb, inner.lpays, d.icbdu(), o);
        }

        /// <summary>
        /// The path is not passed through ToInnerPath; LocalFile does its own mapping from the
        /// trimmed basePath and the inner options.
        /// </summary>
        public LocalFile GetLocalFile(string path)
        {
            return new LocalFile(path, this.basePath, this.innerOptions);
        }
    }
}
