/*
 * A full-duplex connection: both the receiving (dycni) and the sending (aqdlw) half.
 */
using System;

namespace galnovex
{
	internal interface kgcaa : aqdlw, pksan, IDisposable, kxhcr, dycni
	{
	}
}
