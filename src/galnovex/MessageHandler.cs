namespace galnovex
{
	using System;

	/// <summary>
	/// A base handler that throws until a subclass overrides Handle.
	/// </summary>
	internal class MessageHandler : fzgyy
	{
		private const string SpecificImplementationRequiredMessage = "Specific implementation required.";

		public virtual void Handle(nelnu message)
		{
			throw new InvalidOperationException(SpecificImplementationRequiredMessage);
		}
	}
}
