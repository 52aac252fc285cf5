/*
 * Returns one cached delegate that reads DateTime.UtcNow on every call.
 */
using System;

namespace galnovex {
internal static class yrxpj {
	public static Func<DateTime>  yzctm() {
		return yrxpj.utcNowProvider;
	}
	private static readonly Func<DateTime> utcNowProvider = () => DateTime.UtcNow;
}
}
