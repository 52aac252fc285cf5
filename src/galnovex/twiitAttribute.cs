using System;

namespace galnovex
{
	/// <summary>
	/// Marks a field of a value type; it carries no data and changes no behaviour.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	internal sealed class twiitAttribute : Attribute
	{
	}
}
