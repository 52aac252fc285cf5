using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Throws for a broken precondition.
	/// </summary>
	internal static class PreconditionFailed
	{
		/// <summary>
		/// Throws InvalidOperationException for a default (never assigned) value of T, which
		/// cannot be told apart from a real one.
		/// </summary>
		public static void UnableToDisambiguateValueFromUnassigned<T>()
		{
			throw new InvalidOperationException("The " + typeof(T).Name + " value was never assigned.");
		}
	}
}
