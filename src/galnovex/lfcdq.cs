using System;

namespace galnovex
{
	/// <summary>
	/// Combines vyven and qjoce and takes an etncd value: a record encryptor whose IV is set from
	/// an etncd (kkjgw), the write-side counterpart of dcyge.
	/// </summary>
	internal interface lfcdq : vyven, qjoce, IDisposable
	{
		void kkjgw(etncd value);
	}
}
