/*
 * Pairs a key exchange group with an enabled flag as a mutable value type, with value equality
 * over both fields.
 */
using System;
using System.Collections.Generic;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal struct KeyExchangeGroupOption : IEquatable<KeyExchangeGroupOption>
	{
		public NamedGroup Group;
		public bool IsEnabled;

		public KeyExchangeGroupOption(NamedGroup group, bool isEnabled)
		{
			Group = group;
			IsEnabled = isEnabled;
		}

		#region Equality members

		public bool Equals(KeyExchangeGroupOption other)
		{
			return EqualityComparer<NamedGroup>.Default.Equals(Group, other.Group) && IsEnabled == other.IsEnabled;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is KeyExchangeGroupOption && Equals((KeyExchangeGroupOption)obj);
		}

		public override int GetHashCode()
		{
			// The multiply binds tighter than the XOR, so the group code is scaled by 397 before
			// the flag's hash is mixed in.
			return (ushort)Group * 397 ^ IsEnabled.GetHashCode();
		}

		#endregion
	}
}
