namespace galnovex
{
	/// <summary>
	/// An internal signal with no wire body; IsPseudoMessage being true keeps it out of ithdf.
	/// </summary>
	internal class ycjqe : ekxze
	{
		public override bool IsPseudoMessage
		{
			get
			{
				this.oioqv();
				return true;
			}
		}

		public override string pjhaq()
		{
			this.oioqv();
			return "ClientDisconnected";
		}

		protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof visitor)
		{
			return visitor.ndxuz(this);
		}

		protected override int adymo()
		{
			return 0;
		}

		protected override zutnx GetMessageType()
		{
			return zutnx.qolic;
		}
	}
}
