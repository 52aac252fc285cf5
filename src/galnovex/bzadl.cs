/*
 * Seven cases with the default values zero through six.
 */
namespace galnovex
{
	internal enum bzadl
	{
		xbeaw,
		uxroc,
		oenvv,
		cdgiw,
		vflpv,
		enmsn,
		potkc
	}
}
