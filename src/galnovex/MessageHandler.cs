namespace galnovex
{
	using System;

	/// <summary>
	/// A base handler that throws until a subclass overrides yqzwt.
	/// </summary>
	internal class MessageHandler : fzgyy
	{
		private const string SpecificImplementationRequiredMessage = "Specific implementation required.";

		public virtual void yqzwt(nelnu message)
		{
			throw new InvalidOperationException(SpecificImplementationRequiredMessage);
		}
	}
}
