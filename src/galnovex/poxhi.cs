/*
 * Offers the certificate chains of TlsParameters for a requested server name, then lets the
 * handler set in the parameters choose.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal class poxhi : fqlyk
	{
		public poxhi(TlsParameters parameters)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			this.parameters = parameters;
		}

		/// <summary>
		/// qkalw is handed to target first, then target is passed on to yktrf.yqzwt.
		/// </summary>
		public override void yqzwt(nelnu target)
		{
			target.njkbj(this.parameters.qkalw);
			this.parameters.yktrf.yqzwt(target);
		}

		private readonly TlsParameters parameters;
	}
}
