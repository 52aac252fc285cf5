using System.Collections.Generic;

namespace galnovex
{
	/// <summary>
	/// Name value collection.
	/// </summary>
	internal class NameValueList : List<KeyValuePair<string, string>>
	{
	}
}
