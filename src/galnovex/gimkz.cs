/*
 * Read-only dictionary shape: an indexer by string key, collections of keys and values, a key
 * test, and an enumerator over pairs.
 */
using System.Collections.Generic;

namespace galnovex
{
	internal interface gimkz
	{
		object this[string key] { get; }

		ICollection<string> zmwkh { get; }

		ICollection<object> xntlf { get; }

		bool mpdpu(string key);

		IEnumerator<KeyValuePair<string, object>> gdtsx();
	}
}
