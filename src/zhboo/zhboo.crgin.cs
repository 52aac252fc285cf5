/*
 * A key deriver that reports through CanReset whether it can be reset.
 */
namespace zhboo
{
    internal interface IResettableKeyDeriver : IKeyDeriver
    {
        bool CanReset { get; }
    }
}
