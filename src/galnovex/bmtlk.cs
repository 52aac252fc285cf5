/*
 * Value type that pairs a string with a boolean flag.
 */
namespace galnovex
{
	internal struct bmtlk
	{
		public string gnjpj;

		public bool xhvmi;
	}
}
