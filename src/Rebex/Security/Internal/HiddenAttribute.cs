/*
 * Marks a field that holds secret material, such as key bytes, so that it is kept out of view.
 * It carries no data and changes no behaviour.
 */
using System;

namespace Rebex.Security.Internal
{
	[AttributeUsage(AttributeTargets.Field, Inherited = false)]
	internal sealed class HiddenAttribute : Attribute
	{
	}
}
