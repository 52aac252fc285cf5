/*
 * Holds the fields of a received session ticket: the lifetime in seconds (zqoqt adds it with
 * AddSeconds), the age offset, the nonce and the ticket bytes. Only the ticket bytes are checked;
 * a uvgli of true throws.
 */
using System;

namespace galnovex
{
	internal class dblte
	{
		private uint lifetime;

		private uint ageAdd;

		private twqcv<byte> nonce;

		private twqcv<byte> ticketData;

		public uint eaxiz
		{
			get
			{
				return lifetime;
			}
			private set
			{
				lifetime = value;
			}
		}

		public uint eacdm
		{
			get
			{
				return ageAdd;
			}
			private set
			{
				ageAdd = value;
			}
		}

		public twqcv<byte> jzood
		{
			get
			{
				return nonce;
			}
			private set
			{
				nonce = value;
			}
		}

		public twqcv<byte> hohpr
		{
			get
			{
				return ticketData;
			}
			private set
			{
				ticketData = value;
			}
		}

		public dblte(uint p0, uint p1, twqcv<byte> p2, twqcv<byte> p3)
		{
			if (p3.uvgli)
			{
				throw new ArgumentException("ticket");
			}
			eaxiz = p0;
			eacdm = p1;
			jzood = p2;
			hohpr = p3;
		}
	}
}
