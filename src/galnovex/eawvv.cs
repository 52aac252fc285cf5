/*
 * Combines the sending, receiving and further contracts with an int, an inner kgcaa and a pending
 * zfcqq task. It adds a method that takes efvwe options and yields TlsVersion values, plus two
 * more tasks.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal interface eawvv : kgcaa, aqdlw, pksan, IDisposable, kxhcr, dycni, ydjqt
	{
		int soyix { get; }

		kgcaa aqdli { get; }

		Task<zfcqq> nhjqk { get; }

		Task<enxxq<TlsVersion>> jpzxe(efvwe options);

		Task uahjq();

		Task varnb { get; }
	}
}
