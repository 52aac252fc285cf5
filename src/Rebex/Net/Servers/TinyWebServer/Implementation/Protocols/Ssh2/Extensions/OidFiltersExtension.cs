/*
 * Holds a read-only collection of OidFilter entries as an OID filters extension, built only from a
 * non-null collection. Equality and hashing delegate to that collection.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal partial class OidFiltersExtension : Ssh2Extension, IEquatable<OidFiltersExtension>
	{
		public OidFiltersExtension(galnovex.twqcv<OidFilter> filters, ExtensionDirection extensionDirection)
				: base(ExtensionType.OidFilters, extensionDirection)
		{
			// Only a null collection is rejected; an empty one is accepted.
			if (!filters.aiiww)
			{
				throw new ArgumentNullException(nameof(filters));
			}
			Filters = filters;
		}

		public galnovex.twqcv<OidFilter> Filters { get; }

		#region Equality members

		public bool Equals(OidFiltersExtension other)
		{
			return Filters.Equals(other.Filters);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is OidFiltersExtension && Equals((OidFiltersExtension)obj);
		}

		public override int GetHashCode()
		{
			return Filters.GetHashCode();
		}

		#endregion
	}
}
