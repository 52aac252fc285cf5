/*
 * Represents a stored ticket. Its id is the original session's sbltg prefix plus gfgmg of the
 * ticket bytes, and it keeps the PSK, the original session and an injected clock. Validity runs
 * from creation to the earlier of the ticket lifetime and seven days, after which ceqef turns
 * true. dtcui and ifuri both go through the usage gate, and abiqk's cleanup uses ifuri to drop
 * tickets.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal class zqoqt
	{
		/// <summary>
		/// 2^32; lcwlz and the constructor use literals equal to these two constants.
		/// </summary>
		public const long pirwg = 4294967296L;

		public const int lmdpn = 7;

		[twiit]
		private bufbq psk;

		private readonly Func<DateTime> getUtcNow;

		[twiit]
		private DateTime creationDate;

		[twiit]
		private DateTime validTo;

		private readonly yymrw usageGate;

		private string id;

		private dblte ticket;

		private onnoh originalSession;

		public string lydrq
		{
			get
			{
				return id;
			}
			private set
			{
				id = value;
			}
		}

		public dblte dadri
		{
			get
			{
				return ticket;
			}
			private set
			{
				ticket = value;
			}
		}

		public onnoh vklrl
		{
			get
			{
				return originalSession;
			}
			private set
			{
				originalSession = value;
			}
		}

		public rdywt pnihi => vklrl.erdlq;

		public bufbq cpeca => psk;

		public DateTime qjdbp
		{
			get
			{
				return creationDate;
			}
			private set
			{
				creationDate = value;
			}
		}

		public DateTime hvmic
		{
			get
			{
				return validTo;
			}
			private set
			{
				validTo = value;
			}
		}

		public TimeSpan phdxb => getUtcNow() - creationDate;

		/// <summary>
		/// Age in milliseconds plus ageAdd, wrapped to 32 bits: an age of 1500 and an ageAdd of
		/// 4294967000 give 4294968500, which becomes 1204.
		/// </summary>
		public uint lcwlz => (uint)((ulong)((long)phdxb.TotalMilliseconds + (long)(ulong)dadri.eacdm) % 4294967296uL);

		public bool aiamo => validTo > getUtcNow();

		public bool ceqef => !aiamo;

		public bool ifuri => usageGate.ybhbw;

		public zqoqt(dblte p0, onnoh p1, bufbq p2, Func<DateTime> p3)
		{
			if (p0 == null)
			{
				throw new ArgumentNullException("newSessionTicket");
			}
			if (p1 == null)
			{
				throw new ArgumentNullException("tlsOriginalSessionData");
			}
			if (p3 == null)
			{
				throw new ArgumentNullException("getCurrentUtcDateTimeFunc");
			}
			if (!p2.hzrjf)
			{
				throw new ArgumentException("psk");
			}
			string prefix = p1.sbltg;
			twqcv<byte> ticketData = p0.hohpr;
			lydrq = prefix + TlsSession.gfgmg(ticketData.ladlc());
			dadri = p0;
			psk = p2;
			getUtcNow = p3;
			vklrl = p1;
			qjdbp = p3();
			// Example: a lifetime of 3600 expires after one hour, while a lifetime of 1000000
			// seconds (over 11 days) is capped at seven days.
			DateTime dateTime = qjdbp.AddSeconds(p0.eaxiz);
			DateTime dateTime2 = qjdbp.AddDays(7.0);
			hvmic = ((dateTime < dateTime2) ? dateTime : dateTime2);
			usageGate = new yymrw();
		}

		public bool dtcui()
		{
			return usageGate.xwqpj();
		}

		public override string ToString()
		{
			return vsbil.necsc("Id: {0}, CreationDate: {1}, ValidTo: {2}", lydrq, (object)qjdbp, (object)hvmic);
		}
	}
}
