using System;
using System.Collections.Generic;

namespace Rebex.Net
{
	/// <summary>
	/// Resolves names of TLS named groups to their wire values.
	/// </summary>
	internal static class TlsNamedGroupHelper
	{
		private static readonly Dictionary<string, NamedGroup> s_groups = CreateGroups();

		private static Dictionary<string, NamedGroup> CreateGroups()
		{
			var groups = new Dictionary<string, NamedGroup>(StringComparer.OrdinalIgnoreCase);
			foreach (string name in Enum.GetNames(typeof(NamedGroup)))
			{
				NamedGroup value = (NamedGroup)Enum.Parse(typeof(NamedGroup), name);
				if (value == NamedGroup.none)
					continue;
				groups[name] = value;
			}
			return groups;
		}

		/// <summary>
		/// Case-insensitive parse of a group name such as "secp256r1" or "x25519"; null, empty and
		/// unknown names give NamedGroup.none.
		/// </summary>
		public static NamedGroup GetNamedGroupId(string name)
		{
			NamedGroup value;
			if (!string.IsNullOrEmpty(name) && s_groups.TryGetValue(name, out value))
				return value;
			return NamedGroup.none;
		}
	}
}
