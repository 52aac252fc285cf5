using System;

namespace Rebex
{
	/// <summary>
	/// Facts about the platform the library runs on.
	/// </summary>
	internal static class _UnsafeData
	{
		/// <summary>
		/// Gets whether the library runs on the .NET Compact Framework, which has no console colors.
		/// This build targets .NET, never the Compact Framework.
		/// </summary>
		public static bool IsCompactFramework
		{
			get { return false; }
		}
	}
}
