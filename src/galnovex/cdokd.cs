/*
 * Disposable contract that builds a zqoqt from a source, settings and options, and maps a zqoqt
 * sequence to a sivge sequence.
 */
using System;

namespace galnovex
{
	internal interface cdokd : IDisposable
	{
		zqoqt ivhyy(dblte source, vnjnr settings, onnoh options);

		ajaat<sivge> qjvou(ajaat<zqoqt> enumerator, twqcv<byte> bufferSize, pdexh direction);
	}
}
