/*
 * The state of the TLS 1.2 socket core (Tls12ProtocolCore.qjsxx). The socket's Poll reports a core at rest
 * in pozxa as readable.
 */
namespace galnovex
{
	internal enum ofsrs : int
	{
		tvlby = 0,
		prfpy = 1,
		jcemq = 2,
		pozxa = 3,
	}
}
