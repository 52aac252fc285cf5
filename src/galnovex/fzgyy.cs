/*
 * Single-method contract that accepts an nelnu value.
 */
using Rebex.Net;

namespace galnovex
{
	internal interface fzgyy
	{
		void yqzwt(nelnu value);
	}
}
