/*
 * Pairs a virtual path with the local path it maps to under basePath, computing that local path on
 * first access and caching it in the struct.
 */
namespace galnovex
{
    using System;
    using System.IO;

    // Represents a file, using an abstract path and
    // a real path in a local file system.
    internal struct LocalFile
    {
        private readonly string virtualPath;
        private readonly string basePath;
        private readonly skrwo options;
        private string localPath;

        public string VirtualPath
        {
            get
            {
                return this.virtualPath;
            }
        }

        public string LocalPath
        {
            get
            {
                // The cache is written into this struct value only, so copies made before the
                // first access compute the path again.
                string r = this.localPath;
                if (r == null) {
                    var p = this.virtualPath;
                    // One leading slash is stripped because Path.Combine discards the first
                    // argument when the second is rooted; "/docs/a.txt" would otherwise ignore
                    // basePath.
                    if (p.StartsWith("/"))
                        p = p.Substring(1);

                    // Example: basePath "C:\site" and "docs/a.txt" combine to
                    // "C:\site\docs/a.txt", and then every options.iehiq character becomes
                    // options.aizps.
                    r = Path.Combine(this.basePath, p);
                    r = r.Replace(this.options.iehiq, this.options.aizps);
                    this.localPath = r;
                }
                return r;
            }
        }

        public LocalFile(string virtualPath, string basePath, skrwo options)
        {
            this.virtualPath = virtualPath;
            this.basePath = basePath;
            this.options = options;
            this.localPath = null;
        }
    }
}
