/*
 * Product information of a component: its product flag, name, build number, version text,
 * the platform it was built for, and its edition.
 */
namespace galnovex
{
	internal class pljrc
	{
		private readonly ukjvy product;
		private readonly string name;
		private readonly int build;
		private readonly string version;
		private readonly string platform;
		private readonly dmbvv edition;

		public pljrc(ukjvy product, string name, int build, string version, string platform, dmbvv edition)
		{
			this.product = product;
			this.name = name;
			this.build = build;
			this.version = version;
			this.platform = platform;
			this.edition = edition;
		}
	}
}
