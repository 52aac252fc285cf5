/*
 * The type returned by abssx's two ghkqq factories; it takes an ssftc value and is disposable.
 */
using System;

namespace galnovex
{
	internal interface ghkqq : locra, qjoce, IDisposable
	{
		void kynjf(ssftc value);
	}
}
