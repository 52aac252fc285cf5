/*
 * Deserialization-callback contract that exposes an apcku property and two methods that each take
 * an apcku.
 */
using System.Runtime.Serialization;

namespace galnovex
{
	internal interface bhbak : IDeserializationCallback
	{
		apcku nhasm { get; }

		void tczjb(apcku value);

		void hvotk(apcku value);
	}
}
