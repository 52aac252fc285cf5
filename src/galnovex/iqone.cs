/*
 * The name of a distinguished name attribute type: its short name, such as CN, or OID. followed
 * by the dotted OID when the type has none.
 */
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class iqone
	{
		private string name;

		public string iwufe
		{
			get { return name; }
		}

		public static iqone eyktk(string oid)
		{
			iqone result = new iqone();
			result.name = DistinguishedName.Attribute.GetShortName(oid) ?? ("OID." + oid);
			return result;
		}
	}
}
