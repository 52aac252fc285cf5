namespace galnovex
{
	/// <summary>
	/// Immutable pair of values carried from one step of a handshake state chain to the next.
	/// </summary>
	internal sealed class fzpuc<T0, T1>
	{
		private readonly T0 first;

		private readonly T1 second;

		public fzpuc(T0 first, T1 second)
		{
			this.first = first;
			this.second = second;
		}

		public T0 vpcfz
		{
			get
			{
				return first;
			}
		}

		public T1 hcegh
		{
			get
			{
				return second;
			}
		}
	}
}
