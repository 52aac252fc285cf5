/*
 * Base serializer. rkwzg validates the message, writes a header of one type byte plus header.rbqmt
 * through nabgr.eltkf, lets the subclass write the body, and returns the stream's bytes from
 * vgtka.
 */
using System;

namespace galnovex
{
	internal abstract class mhjfo<T0> : dhicd where T0 : ekxze
	{
		protected abstract void mufvw(ddacc packetStream, T0 message);

		public twqcv<byte> rkwzg(ekxze message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("obj");
			}
			// The runtime type must equal T0 exactly, so a subclass of T0 is rejected.
			if (message.GetType() != typeof(T0))
			{
				throw new ArgumentException("obj");
			}
			twqcv<byte> result;
			using (ddacc packetStream = rfrkf.EmptyByteStream.zvdwn())
			{
				this.gokzk(packetStream, message.onaag);
				T0 typedMessage = (T0)((object)message);
				this.mufvw(packetStream, typedMessage);
				result = packetStream.vgtka();
			}
			return result;
		}

		protected virtual void gokzk(ddacc packetStream, dqgwr header)
		{
			packetStream.knwvg((byte)header.zatrk);
			nabgr.eltkf(packetStream, header.rbqmt);
		}

		protected virtual void ltjvf(ddacc packetStream, vtijz extensionsOwner)
		{
			if (packetStream == null)
			{
				throw new ArgumentNullException("packetStream");
			}
			if (extensionsOwner == null)
			{
				throw new ArgumentNullException("extensionsOwner");
			}
			int extensionsLength = extensionsOwner.dlpze();
			// The value from dlpze is cast to ushort, so only its low 16 bits are written as the
			// block length.
			packetStream.qisrb((ushort)extensionsLength);
			foreach (qiird extension in extensionsOwner.zuafg)
			{
				extension.qqgkj(packetStream);
			}
		}
	}
}
