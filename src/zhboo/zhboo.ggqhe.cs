/*
 * Exposes an ISocket and a TryAccept that reports success as a bool.
 */
namespace zhboo
{
    internal interface IConnectionAcceptor
    {
        // Methods
        bool TryAccept();

        // Properties
        Rebex.Net.ISocket Socket { get; }
    }
}
