/*
 * Key-agreement public key with disposal, plus a Complete step taking a zltja context.
 */
using System;

namespace lvxao {
	internal interface IKeyExchange : wrzfp, IKeyAgreementPublicKey, IDisposable
	{
		void Complete(zltja context);
	}
}
