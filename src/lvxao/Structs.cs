/*
 * Two small value types: an explicit-layout union of array references and a name paired with a
 * required flag.
 */
using System.Runtime.InteropServices;

namespace lvxao {
	/// <summary>
	/// All three fields share offset 0, so they hold one reference viewed as three array types.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct ArrayUnion
	{
		[FieldOffset(0)]
		public byte[] Bytes;

		[FieldOffset(0)]
		public ulong[] UInt64s;

		[FieldOffset(0)]
		public uint[] UInt32s;
	}

	internal struct NameEntry
	{
		public string Name;
		public bool IsRequired;
	}
}
