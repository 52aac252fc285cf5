/*
 * An in-process message of type xmrct. It carries handshake settings, the offered values taken
 * from those settings, and a mutable set of key shares with add, lookup, check and clear methods.
 * IsPseudoMessage is true and adymo is 0, so it has no wire body and ithdf refuses to serialize
 * it.
 */
using System;
using System.Collections.Generic;

namespace galnovex
{
	internal class rjwhg : ekxze
	{
		[twiit]
		private twqcv<ushort> offeredValues;

		private readonly efvwe handshakeSettings;

		private fpsrv keyShares;

		public rjwhg(efvwe handshakeSettings)
		{
			if (handshakeSettings == null)
			{
				throw new ArgumentNullException("handshakeSettings");
			}
			this.handshakeSettings = handshakeSettings;
			// Reads through the zsvki property, so offeredValues comes from
			// handshakeSettings.sfauq once, at construction.
			this.offeredValues = zsvki.sfauq;
			this.keyShares = new fpsrv();
		}

		public efvwe zsvki
		{
			get
			{
				this.oioqv();
				return this.handshakeSettings;
			}
		}

		public twqcv<ushort> kcnbm
		{
			get
			{
				this.oioqv();
				return this.offeredValues;
			}
		}

		public override bool IsPseudoMessage
		{
			get
			{
				this.oioqv();
				return true;
			}
		}

		public IEnumerable<ymzwh> zjcll
		{
			get
			{
				this.oioqv();
				return this.keyShares.vkwfp;
			}
		}

		public void lxilt(ymzwh keyShare)
		{
			this.oioqv();
			this.keyShares.suvsg(keyShare);
		}

		public ymzwh vebct(Rebex.Net.NamedGroup group)
		{
			this.oioqv();
			return this.keyShares.cyzvu(group);
		}

		public bool pivyr(Rebex.Net.NamedGroup group)
		{
			this.oioqv();
			return this.keyShares.fiwbb(group);
		}

		public void fattg()
		{
			this.oioqv();
			this.keyShares.rizpn();
		}

		public override string pjhaq()
		{
			this.oioqv();
			return "ClientStartHandshake";
		}

		protected override enxxq<lygyn> BuildToStateSimulateMove(jsmof visitor)
		{
			return visitor.iisgm(this);
		}

		protected override int adymo()
		{
			return 0;
		}

		protected override zutnx GetMessageType()
		{
			return zutnx.xmrct;
		}

		/// <summary>
		/// Disposing clears the key shares through fattg. A call with disposing false leaves them
		/// untouched.
		/// </summary>
		protected override void pbyhi(bool disposing)
		{
			if (disposing)
			{
				this.fattg();
			}
		}
	}
}
