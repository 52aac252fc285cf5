/*
 * Base of the library's own streams: fchyg is the subclass's close action (none by default), run
 * once, when the stream is closed or disposed.
 */
using System.IO;

namespace galnovex
{
	internal abstract class uklkd : Stream
	{
		private bool closed;

		protected virtual void fchyg()
		{
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && !closed)
				{
					closed = true;
					fchyg();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
