using System.Collections.Generic;

namespace galnovex
{
	/// <summary>
	/// Dictionary look-up that gives the value as a rhmoy, empty when the key is missing.
	/// </summary>
	internal static class apygb
	{
		public static rhmoy<TValue> zpmnc<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			if (dictionary.TryGetValue(key, out value))
			{
				return new rhmoy<TValue>(value);
			}
			return rhmoy<TValue>.tlfzp;
		}
	}
}
