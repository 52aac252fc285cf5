/*
 * Three typed views of one array reference, as ArrayCaster reinterprets arrays.
 * Every field sits at offset 0, so all three hold the same array reference seen with a
 * different element type. The runtime does not rescale Length for the view, so it always
 * reports the count of the array as it was created. For example, a 16-element byte array read
 * through lhnmb still reports Length 16, not 2. Indexing must be bounded by that reinterpreted
 * size.
 */
namespace galnovex
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	struct pznsp
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
		public byte[] ajoac;

		[System.Runtime.InteropServices.FieldOffset(0)]
		public ulong[] lhnmb;

		[System.Runtime.InteropServices.FieldOffset(0)]
		public uint[] jhknl;
	}
}
