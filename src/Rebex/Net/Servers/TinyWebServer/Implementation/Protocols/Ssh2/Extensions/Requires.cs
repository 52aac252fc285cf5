using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Argument checks.
	/// </summary>
	internal static class Requires
	{
		/// <summary>
		/// Throws ArgumentOutOfRangeException when the value is not a named member of its enum.
		/// </summary>
		public static void Defined<T>(T value) where T : struct, Enum
		{
			if (!Enum.IsDefined(typeof(T), value))
			{
				throw new ArgumentOutOfRangeException(nameof(value), value, "Undefined enum value.");
			}
		}
	
		/// <summary>
		/// True when the value is a named member of its enum.
		/// </summary>
		public static bool IsDefined<T>(T value) where T : struct, Enum
		{
			return Enum.IsDefined(typeof(T), value);
		}
	}
}
