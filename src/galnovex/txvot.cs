/*
 * Gives access to an inner object of a wrapped channel by the interface asked for.
 */
namespace galnovex
{
    interface txvot
    {
        TInterface dnlqx<TInterface>() where TInterface : class;
    }
}
