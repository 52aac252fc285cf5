/*
 * Reads one record at a time from a channel into a buffer of MaxRecordLength bytes: the five
 * header bytes first, then a body whose length comes from header bytes 3 and 4. On its first call,
 * djfce chooses between a glqbr stream channel and the plain dycni receive channel, and later
 * calls reuse that choice. The tmfwb state carries the channel pair and whether the version has
 * been checked, so the version test runs only on the first record. A zero-byte read yields an
 * error with a default state, and a rejected version yields a ProtocolVersion error that carries
 * the header text.
 */
namespace galnovex {
	internal static class fafpp {
		/// <summary>
		/// Per-channel reader state: default(tmfwb), which is returned after a zero-byte read, has
		/// IsInitialized false, while every instance built by the constructor has it true.
		/// </summary>
		internal struct tmfwb {
			[twiit] public bool IsInitialized;
			[twiit] public glqbr StreamChannel;
			[twiit] public dycni ReceiveChannel;
			[twiit] public bool VersionChecked;
			public tmfwb(dycni receiveChannel, glqbr streamChannel, bool versionChecked) {
				this = default(fafpp.tmfwb);
				if (receiveChannel == null) {
					throw new System.ArgumentNullException("receiveChannel");
				}
				IsInitialized = true;
				StreamChannel = streamChannel;
				ReceiveChannel = receiveChannel;
				VersionChecked = versionChecked;
			}
		}
		private const int RecordHeaderLength = 5;
		/// <summary>
		/// 16 * 1040 = 16640 bytes; every read buffer has this size, so the header and body
		/// together must fit in it.
		/// </summary>
		public const int MaxRecordLength = 16 * 1040;
		private const int LengthHighByteIndex = 0x03;
		private const int LengthLowByteIndex = 0x04;
		private const int VersionMajorByteIndex = 1;
		private const int VersionMinorByteIndex = 2;
		private const string TlsDataKey = "TlsData";
		/// <summary>
		/// The returned func starts out bound to a one-time selector; on that first call its state
		/// argument is ignored and replaced by a fresh tmfwb with VersionChecked false.
		/// </summary>
		public static System.Func<lyncd, fafpp.tmfwb, evwxl, System.Threading.Tasks.Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>> djfce(dycni receiveChannel) {
			System.Func<lyncd, fafpp.tmfwb, evwxl, System.Threading.Tasks.Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>> reader = null;
			if ((null == receiveChannel)) {
				throw new System.ArgumentNullException("receiveChannel");
			}
			reader = (context, state, environment) => {
				glqbr streamChannel = null;
				// A stream channel is looked up only when htqxy.yxqbt is set: first through
				// txvot.dnlqx, then by casting the receive channel itself.
				if (htqxy.yxqbt) {
					txvot provider = receiveChannel as txvot;
					if (null != provider) {
						streamChannel = provider.dnlqx<glqbr>();
					}
					if (null == streamChannel)
						streamChannel = receiveChannel as glqbr;
				}
				// Overwrites the captured reader, so later calls through the wrapper below go
				// straight to the chosen read method.
				reader = null == streamChannel ? new System.Func<lyncd, fafpp.tmfwb, evwxl, System.Threading.Tasks.Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>>(fafpp.ReadFromReceiveChannelAsync) : new System.Func<lyncd, fafpp.tmfwb, evwxl, System.Threading.Tasks.Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>>(fafpp.ReadFromStreamChannelAsync);
				tmfwb initialState = new tmfwb(receiveChannel, streamChannel, false);
				return reader(context, initialState, environment);
			};
			// Every call, including the first one, is wrapped by dndzk.elayf with context.qcgza
			// and context.ydabc.
			return (context, state, environment) => dndzk.elayf<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>>(reader(context, state, environment), context.qcgza, context.ydabc);
		}
		/// <summary>
		/// Reads the header and then the body from the glqbr channel; ReadFromReceiveChannelAsync
		/// follows the same steps but reads through ReceiveAsync.
		/// </summary>
		private static async System.Threading.Tasks.Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>> ReadFromStreamChannelAsync(lyncd context, fafpp.tmfwb state, evwxl environment) {
			int remaining = RecordHeaderLength;
			bool readingHeader = true;
			twqcv<byte> record = eyczm.ruzyn<byte>(qbjsu<byte>.lsrtl.drslp(fafpp.MaxRecordLength), 0, fafpp.MaxRecordLength);
			int received = 0;
			twqcv<byte> pending = record.Slice(0, remaining);
			glqbr channel = state.StreamChannel;
			while (remaining > 0) {
				int read = await channel.lczje(pending);
				received += read;
				remaining -= read;
				// A zero-byte read before the record is complete ends the read with an error and
				// drops the state.
				if (0 == read) {
					wahgh error = new wahgh(bwznh.txibv<ztsuh>(), new swwuu(), true);
					return sycfb.rkstu<enxxq<twqcv<byte>>, fafpp.tmfwb>(default(fafpp.tmfwb), weexc.xpkin<twqcv<byte>>(error));
				}
				pending = pending.xbhle(read);
				if (readingHeader && 0 == remaining) {
					readingHeader = false;
					// Only the first record after the state was created has its version bytes
					// checked; the flag is set before the test, so the returned state is marked as
					// checked even when the check fails.
					if (false == state.VersionChecked) {
						state = new fafpp.tmfwb(state.ReceiveChannel, state.StreamChannel, true);
						if (!ryxku.aifaq((wiwjy)(ushort)(record[VersionMajorByteIndex] << 8 | record[VersionMinorByteIndex]))) {
							enxxq<twqcv<byte>> versionError = fafpp.CreateProtocolVersionError(record);
							return sycfb.rkstu<enxxq<twqcv<byte>>, fafpp.tmfwb>(state, versionError);
						}
					}
					// The length is big-endian: bytes 0x01 and 0x00 give 256, so 256 more bytes
					// are read into the buffer starting at offset 5.
					ushort length = (ushort)(record[LengthHighByteIndex] << 8 | record[LengthLowByteIndex]);
					// When tmiuf.dpbfa rejects the length, the loop ends and only the five header
					// bytes are returned.
					if (!tmiuf.dpbfa(length)) {
						break;
					}
					remaining = length;
					pending = record.Slice(received, remaining);
				}
			}
			// context.uypsd is reset once a record is returned, and ShouldStop reads this value.
			context.uypsd = 0;
			enxxq<twqcv<byte>> result = weexc.jelqm<twqcv<byte>>(record.Slice(0, received));
			return sycfb.rkstu<enxxq<twqcv<byte>>, fafpp.tmfwb>(state, result);
		}
		private static async System.Threading.Tasks.Task<rwnod<fafpp.tmfwb, enxxq<twqcv<byte>>>> ReadFromReceiveChannelAsync(lyncd context, fafpp.tmfwb state, evwxl environment) {
			int remaining = RecordHeaderLength;
			bool readingHeader = true;
			twqcv<byte> record = eyczm.ruzyn<byte>(qbjsu<byte>.lsrtl.drslp(fafpp.MaxRecordLength), 0, fafpp.MaxRecordLength);
			int received = 0;
			twqcv<byte> pending = record.Slice(0, remaining);
			while (remaining > 0) {
				int read = await state.ReceiveChannel.ReceiveAsync(pending).ConfigureAwait(false);
				received += read;
				remaining -= read;
				if (0 == read) {
					wahgh error = new wahgh(bwznh.txibv<ztsuh>(), new swwuu(), true);
					return sycfb.rkstu<enxxq<twqcv<byte>>, fafpp.tmfwb>(default(fafpp.tmfwb), weexc.xpkin<twqcv<byte>>(error));
				}
				pending = pending.xbhle(read);
				if (readingHeader && 0 == remaining) {
					readingHeader = false;
					if (false == state.VersionChecked) {
						state = new fafpp.tmfwb(state.ReceiveChannel, state.StreamChannel, true);
						if (!ryxku.aifaq((wiwjy)(ushort)(record[VersionMajorByteIndex] << 8 | record[VersionMinorByteIndex]))) {
							enxxq<twqcv<byte>> versionError = fafpp.CreateProtocolVersionError(record);
							return sycfb.rkstu<enxxq<twqcv<byte>>, fafpp.tmfwb>(state, versionError);
						}
					}
					ushort length = (ushort)(record[LengthHighByteIndex] << 8 | record[LengthLowByteIndex]);
					if (!tmiuf.dpbfa(length)) {
						break;
					}
					remaining = length;
					pending = record.Slice(received, remaining);
				}
			}
			context.uypsd = 0;
			enxxq<twqcv<byte>> result = weexc.jelqm<twqcv<byte>>(record.Slice(0, received));
			return sycfb.rkstu<enxxq<twqcv<byte>>, fafpp.tmfwb>(state, result);
		}
		/// <summary>
		/// Returns false only when result.upylm is false, oxhih.uypsd is null or not above zero,
		/// and oxhih.iecoi is true; in every other case it returns true.
		/// </summary>
		public static bool ShouldStop(enxxq<lyncd> result, evwxl environment) {
			if (false == result.upylm) {
				int? pending = result.oxhih.uypsd;
				int limit = 0;
				if (!(pending.GetValueOrDefault() > limit && pending.HasValue)) {
					return (!result.oxhih.iecoi);
				}
			}
			return true;
		}
		private static enxxq<twqcv<byte>> CreateProtocolVersionError(twqcv<byte> record) {
			Rebex.Net.Tls13.AlertProtocol.AlertDescription description = Rebex.Net.Tls13.AlertProtocol.AlertDescription.ProtocolVersion;
			var descriptionText = description.ToString();
			wahgh error = wahgh.vkxwy(descriptionText, Rebex.Net.Tls13.AlertProtocol.AlertDescription.ProtocolVersion, null);
			// Keeps the first four header bytes as ASCII text under the TlsData key of the
			// exception's Data when ohvti holds an exception; the cast assumes it is a
			// TlsException.
			string recordHeader = Rebex.EncodingTools.ASCII.GetString(record.ladlc(), 0, 4);
			rhmoy<System.Exception> exception = error.ohvti;
			exception.psjtc(ex => ((Rebex.Net.TlsException) ex).Data[TlsDataKey] = recordHeader, () => { });
			return error;
		}
	}
}
