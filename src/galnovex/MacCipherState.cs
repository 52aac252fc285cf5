/*
 * Keeps the per-direction packet sequence number and the MAC shared by the non-AEAD states. The
 * number is copied from the state being replaced, so counting continues across rekeys. It holds
 * the last number used and is incremented before each use, either by ComputeMac or, in the AEAD
 * states, by IncrementSequenceNumber.
 */
using System.Runtime.CompilerServices;

namespace galnovex
{
	internal abstract class MacCipherState : PacketCipherState
	{
		private int sequenceNumber;

		private readonly Rebex.Security.Cryptography.IHashTransform mac;

		public override int SequenceNumber
		{
			get
			{
				return sequenceNumber;
			}
		}

		public MacCipherState(PacketCipherState state, Rebex.Security.Cryptography.IHashTransform hash)
		{
			sequenceNumber = state.SequenceNumber;
			mac = hash;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected void IncrementSequenceNumber()
		{
			sequenceNumber++;
		}

		protected byte[] ComputeMac(byte[] packet, int offset, int length)
		{
			sequenceNumber++;
			aqjgp.yiski(sequenceBuffer, 0, sequenceNumber);
			mac.Reset();
			mac.Process(sequenceBuffer, 0, 4);
			mac.Process(packet, offset, length);
			return mac.GetHash();
		}

		public override void Release()
		{
			if (mac != null)
			{
				mac.Dispose();
			}
			base.Release();
		}

		public override void ResetSequenceNumber()
		{
			// Setting -1 makes the next packet use sequence number 0.
			sequenceNumber = -1;
		}

		private readonly byte[] sequenceBuffer = new byte[4];
	}
}
