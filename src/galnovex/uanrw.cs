/*
 * Reads protocol values from the receive buffer hzdad and pulls more data from the channel when
 * too little is there. zrbko waits until hzdad holds the requested count. Each synchronous reader
 * takes its bytes from hzdad and consumes them with ynbca. Each Task-returning reader runs zrbko
 * first and then the matching synchronous reader in a continuation. The synchronous readers do not
 * wait, so they rely on the bytes already being buffered.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal class uanrw
	{
		private readonly kgcaa channel;

		private utdks<byte> buffer;

		public utdks<byte> hzdad
		{
			get
			{
				return buffer;
			}
			private set
			{
				buffer = value;
			}
		}

		public uanrw(utdks<byte> buffer, kgcaa channel)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException(@"buffer");
			}
			hzdad = buffer;
			if (channel == null)
			{
				throw new ArgumentNullException(@"channel");
			}
			this.channel = channel;
		}

		public async Task zrbko(int length)
		{
			// A length above yflaj is refused before any receive is attempted.
			if (length > hzdad.yflaj)
			{
				throw new ArgumentOutOfRangeException(@"length", @"Length exceeded the underlying buffer size.");
			}
			// Each round hands channel.ReceiveAsync to hgegb and checks iiyib again, so it may
			// receive several times.
			while (hzdad.iiyib < length)
			{
				await hzdad.hgegb(new rflic<byte>(channel.ReceiveAsync)).ConfigureAwait(false);
			}
		}

		public byte gpkum(byte expected, string message = null)
		{
			twqcv<byte> val = hzdad.yypsk(1);
			byte b = val[0];
			// The byte is only peeked and is consumed after it matches, so on a mismatch it stays
			// in hzdad when rffyv is thrown.
			if (((uint)expected & 0xFFu) != (uint)b)
			{
				throw new rffyv(message ?? ("Unexpected byte in message. Expected 0x" + expected.ToString(@"X2") + ", got 0x" + b.ToString(@"X2") + "."));
			}
			hzdad.ynbca(1);
			return expected;
		}

		public byte zisvp(Predicate<byte> isValid, string message = null)
		{
			twqcv<byte> val = hzdad.yypsk(1);
			byte b = val[0];
			if (!isValid(b))
			{
				throw new rffyv(message ?? @"Encountered invalid token.");
			}
			hzdad.ynbca(1);
			return b;
		}

		public Task<T0> mbcgg<T0>(int length, Func<twqcv<byte>, T0> parser)
		{
			return zrbko(length).ContinueWith(task => { task.GetAwaiter().GetResult(); return etgec(length, parser); });
		}

		public T0 etgec<T0>(int length, Func<twqcv<byte>, T0> parser)
		{
			T0 result = default(T0);
			// The callback returns length to wyitq and stores the parser's result in the captured
			// local, which is returned once wyitq has run it.
			hzdad.wyitq(new ejvgi<byte>(segment =>
			{
				result = parser((twqcv<byte>)segment);
				return length;
			}));
			return result;
		}

		public Task<byte[]> svvio(int length)
		{
			return zrbko(length).ContinueWith(task => { task.GetAwaiter().GetResult(); return oxuzm(length); });
		}

		public byte[] oxuzm(int length)
		{
			System.ArraySegment<byte> val = hzdad.kyppx(length);
			byte[] array = new byte[length];
			Array.Copy(val.Array, val.Offset, array, 0, length);
			hzdad.ynbca(length);
			return array;
		}

		public T0 movgz<T0>()
		{
			// Only enums backed by byte are supported; other enums throw NotSupportedException,
			// and a non-enum T0 makes Enum.GetUnderlyingType throw ArgumentException.
			if (Enum.GetUnderlyingType(typeof(T0)) == typeof(byte))
			{
				twqcv<byte> val = hzdad.yypsk(1);
				T0 result = (T0)Enum.ToObject(typeof(T0), val[0]);
				hzdad.ynbca(1);
				return result;
			}
			throw new NotSupportedException();
		}

		public Task<T0> gmmxs<T0>()
		{
			if (Enum.GetUnderlyingType(typeof(T0)) == typeof(byte))
			{
				return zrbko(1).ContinueWith(ReadEnumAfter<T0>);
			}
			throw new NotSupportedException();
		}

		public Task<ushort> pysja()
		{
			return zrbko(2).ContinueWith(ReadUInt16After);
		}

		public ushort jqcaz()
		{
			System.ArraySegment<byte> val = hzdad.kyppx(2);
			ushort result = aqjgp.eztfm(val.Array, val.Offset);
			hzdad.ynbca(2);
			return result;
		}

		public Task<byte> mhrtz()
		{
			return zrbko(1).ContinueWith(ReadByteAfter);
		}

		public byte jznsq()
		{
			byte result = hzdad.yypsk(1)[0];
			hzdad.ynbca(1);
			return result;
		}

		private T0 ReadEnumAfter<T0>(Task task)
		{
			task.GetAwaiter().GetResult();
			return movgz<T0>();
		}

		private ushort ReadUInt16After(Task task)
		{
			task.GetAwaiter().GetResult();
			return jqcaz();
		}

		private byte ReadByteAfter(Task task)
		{
			task.GetAwaiter().GetResult();
			return jznsq();
		}
	}
}
