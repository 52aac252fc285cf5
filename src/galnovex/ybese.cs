/*
 * Records the PSK that was selected: its ticket, binder, identity index and PSK data. The
 * constructor requires a ticket, a binder with yycux set, and an index of 0 or more; the PSK data
 * is stored unchecked.
 */
using System;

namespace galnovex
{
	internal class ybese
	{
		[twiit]
		private hepbv binder;

		[twiit]
		private bqfoe pskData;

		private zqoqt sessionTicket;

		private int identityIndex;

		public zqoqt dzlsh
		{
			get
			{
				return sessionTicket;
			}
			private set
			{
				sessionTicket = value;
			}
		}

		public int qcych
		{
			get
			{
				return identityIndex;
			}
			private set
			{
				identityIndex = value;
			}
		}

		public bqfoe njcss => pskData;

		public hepbv noalf => binder;

		public ybese(zqoqt p0, hepbv p1, int p2, bqfoe p3)
		{
			if (p0 == null)
			{
				throw new ArgumentNullException("pskSessionTicket");
			}
			if (!p1.yycux)
			{
				throw new ArgumentException("binderValue");
			}
			if (p2 < 0)
			{
				throw new ArgumentOutOfRangeException("clientIdentityIndex");
			}
			dzlsh = p0;
			qcych = p2;
			pskData = p3;
			binder = p1;
		}
	}
}
