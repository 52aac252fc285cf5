using System;

namespace Rebex.Net
{
	/// <summary>
	/// Marks a field of an otherwise fixed object whose value may change after construction.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	internal sealed class MutableAttribute : Attribute
	{
	}
}
