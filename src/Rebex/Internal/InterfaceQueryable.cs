/*
 * Lets callers ask for an interface; the default returns this object cast to it, or null.
 */
namespace Rebex.Internal
{
	internal abstract class InterfaceQueryable : UnloadRequest
	{
		public virtual TInterface QueryInterface<TInterface>() where TInterface : class
		{
			return this as TInterface;
		}

		protected InterfaceQueryable()
		{
		}
	}
}
