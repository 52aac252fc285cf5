/*
 * The TLS versions enabled in TlsParameters as the ordered list offered in a handshake.
 */
using System.Runtime.CompilerServices;
using Rebex.Net;
using TlsVersion = Rebex.Net.TlsVersion;

namespace galnovex
{
	internal static class cfbvf
	{
		/// <summary>
		/// True when the enabled flags from fnqkr share at least one bit with protocol, so a
		/// combined mask asks whether any of its versions is enabled.
		/// </summary>
		public static bool HasVersion(this TlsParameters parameters, TlsVersion protocol)
		{
			return (parameters.fnqkr() & protocol) > TlsVersion.None;
		}

		/// <summary>
		/// Versions listed in qlxkg come first, in their listed order, then any still-enabled
		/// versions from TLS 1.3 down to TLS 1.0. For example, enabled TLS12|TLS13 with qlxkg =
		/// [TLS12] gives TLS12 then TLS13. SSL 3.0 is never added on either path.
		/// </summary>
		public static ajaat<wiwjy> ywgwu(this TlsParameters parameters)
		{
			TlsVersion tlsVersion = parameters.fnqkr();
			bxvus<wiwjy, pwoes<wiwjy>> builder = default(bxvus<wiwjy, pwoes<wiwjy>>);
			wiwjy first = wiwjy.tfphy;
			TlsVersion[] preferred = parameters.qlxkg;
			if (preferred != null && preferred.Length != 0)
			{
				foreach (TlsVersion version in preferred)
				{
					// A preferred version is taken only if all its bits are enabled, and its bits
					// are then cleared, so a repeat in qlxkg and the descending pass below cannot
					// add it twice.
					if (version != TlsVersion.SSL30 && (tlsVersion & version) == version)
					{
						tlsVersion &= ~version;
						cfbvf.AddVersion(ref first, ref builder, version);
					}
				}
			}
			if (tlsVersion > TlsVersion.None)
			{
				if ((tlsVersion & TlsVersion.TLS13) > TlsVersion.None)
				{
					cfbvf.AddVersion(ref first, ref builder, TlsVersion.TLS13);
				}
				if ((tlsVersion & TlsVersion.TLS12) > TlsVersion.None)
				{
					cfbvf.AddVersion(ref first, ref builder, TlsVersion.TLS12);
				}
				if ((tlsVersion & TlsVersion.TLS11) > TlsVersion.None)
				{
					cfbvf.AddVersion(ref first, ref builder, TlsVersion.TLS11);
				}
				if ((tlsVersion & TlsVersion.TLS10) > TlsVersion.None)
				{
					cfbvf.AddVersion(ref first, ref builder, TlsVersion.TLS10);
				}
				// Reached when the only enabled bits left lie outside TLS 1.0–1.3, such as SSL30,
				// so nothing was added and the empty list is returned.
				if (builder.bcaya && first == wiwjy.tfphy)
				{
					return zeayk.dbkll<wiwjy>();
				}
			}
			ajaat<wiwjy> result = cfbvf.BuildResult(ref builder, first);
			if (htqxy.bqmgj && !builder.bcaya)
			{
				builder.chkwc();
			}
			return result;
		}

		/// <summary>
		/// No version gives an empty list. A single version is returned from first alone, with no
		/// builder allocated. Two or more come from the builder, which already holds first at its
		/// head.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static ajaat<wiwjy> BuildResult(ref bxvus<wiwjy, pwoes<wiwjy>> builder, wiwjy first)
		{
			ajaat<wiwjy> result;
			if (builder.bcaya && first == wiwjy.tfphy)
			{
				result = zeayk.dbkll<wiwjy>();
			}
			else if (!builder.bcaya)
			{
				result = builder.icbdu();
			}
			else
			{
				result = first;
			}
			return result;
		}

		/// <summary>
		/// The first version is kept in a plain field, and the builder (capacity 8) is created only
		/// when a second one arrives, with first copied in ahead of it to keep the order. While at
		/// most one version has been added, the builder stays in the initial state that the bcaya
		/// checks test.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void AddVersion(ref wiwjy first, ref bxvus<wiwjy, pwoes<wiwjy>> builder, TlsVersion version)
		{
			if (first == wiwjy.tfphy)
			{
				first = ToProtocolVersion(version);
			}
			else
			{
				if (builder.bcaya)
				{
					builder = dvpkv.vlhbb<wiwjy>(8);
					builder.nfvgm(first);
				}
				builder.nfvgm(ToProtocolVersion(version));
			}
		}

		/// <summary>
		/// Only single flags map. A combined mask such as TLS12|TLS13, or SSL30, matches no case
		/// and throws.
		/// </summary>
		private static wiwjy ToProtocolVersion(TlsVersion tlsVersion)
		{
			switch (tlsVersion)
			{
			case TlsVersion.None:
				return wiwjy.tfphy;
			case TlsVersion.TLS10:
				return wiwjy.xapra;
			case TlsVersion.TLS11:
				return wiwjy.aigko;
			case TlsVersion.TLS12:
				return wiwjy.sdien;
			case TlsVersion.TLS13:
				return wiwjy.vdfqy;
			}
			throw dbrab.jsxtt("tlsVersion", tlsVersion, "Argument is out of range of valid values.");
		}
	}
}
