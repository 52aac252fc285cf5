/*
 * Marker attribute with no members, allowed only on fields.
 */
using System;

#pragma warning disable 693
#pragma warning disable 1591

namespace galnovex
{
	[AttributeUsage(AttributeTargets.Field)]
	internal class FieldFlagAttribute : Attribute
	{
	}
}
#pragma warning restore 693
#pragma warning restore 1591
