/*
 * Shared contexts for work that has none of its own: uogdj is an empty context (no connection, no
 * operation), passed where a fault or a control item needs a context but none was given; zshma
 * is the same context as its own type.
 */
namespace galnovex
{
	internal static class uupjv
	{
		public static readonly olezt zshma = olezt.xmmcy();

		/// <summary>
		/// The empty context.
		/// </summary>
		public static evwxl uogdj
		{
			get { return zshma; }
		}
	}
}
