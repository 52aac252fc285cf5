/*
 * Post-handshake auth extension with an empty body: its data is only a two-byte length that must
 * be zero. A shared ppmgm is built for the ClientHello message. All instances compare equal and
 * hash by type, so they are interchangeable in equality checks.
 */
using System;

namespace galnovex
{
	internal class cltid : qiird, IEquatable<cltid>
	{
		/// <summary>
		/// Passed to the base constructor and written by xtjod. Parsing requires the received
		/// length to equal it.
		/// </summary>
		private const ushort DataLength = 0;

		#region Constructors

		public cltid(zutnx extensionDirection)
				: base(gnrok.rlrfh, extensionDirection, DataLength)
		{
		}

		public cltid(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.rlrfh, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		public static cltid ppmgm => _instance;

		#region Equality members

		public bool Equals(cltid other)
		{
			return true;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is cltid && Equals((cltid)obj);
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}

		#endregion

		protected override ushort gbbze()
		{
			return DataLength;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(DataLength);
		}

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// A nonzero length and any byte after it are both rejected, and the length is
				// checked first.
				if (reader.iefhy() != DataLength || !vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		/// <summary>
		/// The static initializer runs once for the type, so ppmgm always returns the same
		/// object.
		/// </summary>
		private static readonly cltid _instance = new cltid(zutnx.qdqfo);
	}
}
