/*
 * Turns new session tickets into stored tickets, and stored tickets into PSK candidates. ivhyy
 * expands the key schedule's secret with label azhqy.uxrgs and the ticket nonce into a resumption
 * key as long as the schedule's hash output, then wraps that key with the ticket and the original
 * session. qjvou maps one ticket or a set of tickets to candidates through CreateCandidate.
 * Dispose only sets a flag that both public methods check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class admrq : cdokd, IDisposable
	{
		private readonly vznxw hashServiceProvider;

		private readonly ueaut keyScheduleService;

		private readonly Func<DateTime> getDateTime;

		private bool disposed;

		public admrq(vznxw p0, ueaut p1, Func<DateTime> p2)
		{
			if (p0 == null)
			{
				throw new ArgumentNullException("hashServiceProvider");
			}
			if (p1 == null)
			{
				throw new ArgumentNullException("keyScheduleService");
			}
			if (p2 == null)
			{
				throw new ArgumentNullException("getDateTimeFunc");
			}
			hashServiceProvider = p0;
			keyScheduleService = p1;
			getDateTime = p2;
			disposed = false;
		}

		public zqoqt ivhyy(dblte p0, vnjnr p1, onnoh p2)
		{
			ThrowIfDisposed();
			if (p0 == null)
			{
				throw new ArgumentNullException("newSessionTicket");
			}
			if (p1 == null)
			{
				throw new ArgumentNullException("keySchedule");
			}
			if (p2 == null)
			{
				throw new ArgumentNullException("originalSessionData");
			}
			qebve resumptionKey = cbdtl.rnpsa((qebve)p1.zbcdl.qhnjv, azhqy.uxrgs, new pekls(p0.jzood), (int)hzbcf.ifgmo(p1.lxehs), p1.lxehs);
			bufbq psk = new bufbq(resumptionKey.vjogk);
			return new zqoqt(p0, p2, psk, getDateTime);
		}

		public ajaat<sivge> qjvou(ajaat<zqoqt> p0, twqcv<byte> p1, pdexh p2)
		{
			ThrowIfDisposed();
			// A single ticket skips the LINQ projection and the array.
			if (p0.nlrkw)
			{
				return (ajaat<sivge>)CreateCandidate(p1, p2, p0.mqczr);
			}
			return (ajaat<sivge>)((IEnumerable<zqoqt>)p0).Select((zqoqt ticket) => CreateCandidate(p1, p2, ticket)).ToArray();
		}

		private sivge CreateCandidate(twqcv<byte> p0, pdexh p1, zqoqt p2)
		{
			// Each candidate hashes p0 with its own ticket's original hash algorithm, and the
			// ticket's PSK seeds keyScheduleService.qpxdm.
			HashingAlgorithmId ypcji = p2.vklrl.ypcji;
			vnjnr p3;
			using (prtjh hash = hashServiceProvider.skmjx(ypcji))
			{
				hash.lhzkw(p0);
				p3 = keyScheduleService.qpxdm(ectur.lqnch, (dxlvx)p2.cpeca, hash, p1.hqcit());
				return new sivge(p2, p3);
			}
		}

		public void Dispose()
		{
			disposed = true;
		}

		private void ThrowIfDisposed()
		{
			if (disposed)
			{
				mvphh.vatvz(GetType());
			}
		}
	}
}
