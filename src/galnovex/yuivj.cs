using System;

namespace galnovex
{
	/// <summary>
	/// One entry of the handshake message list: the message (fwvik) and its type. Entries are
	/// equal when their types are, so a list can be searched with an entry built from a type alone.
	/// </summary>
	internal struct yuivj : IEquatable<yuivj>
	{
		private readonly zutnx messageType;

		private readonly rhmoy<ekxze> message;

		public yuivj(zutnx messageType)
		{
			this.messageType = messageType;
			message = rhmoy<ekxze>.tlfzp;
		}

		public yuivj(ekxze message)
		{
			messageType = message.onaag.zatrk;
			this.message = message;
		}

		public rhmoy<ekxze> fwvik
		{
			get
			{
				return message;
			}
		}

		public bool Equals(yuivj other)
		{
			return messageType == other.messageType;
		}

		public override bool Equals(object obj)
		{
			return obj is yuivj && Equals((yuivj)obj);
		}

		public override int GetHashCode()
		{
			return messageType.GetHashCode();
		}
	}
}
