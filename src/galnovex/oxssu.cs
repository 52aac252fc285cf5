/*
 * Record writer: splits a message into records, pads, encrypts and writes them.
 */
namespace galnovex {
	#pragma warning disable 1591
	using System;
	using System.Runtime.CompilerServices;
	#pragma warning restore 1591

	internal class oxssu : zemfg, System.IDisposable {

		private const uint MaxPaddingLength = 4096u;

		private readonly tjbis randomGenerator;
		public oxssu(tjbis randomBytesGenerator) {
		  if (randomBytesGenerator == null)
		    throw new System.ArgumentNullException("randomBytesGenerator");
		  randomGenerator = randomBytesGenerator;
		}

		// Cached delegate
		private static readonly System.Func<twqcv<byte>, idujr, wiwjy, enxxq<vghjf>> createFragment = CreateFragment;

		// Cached delegate
		private static readonly System.Func<vghjf, tjbis, enxxq<wklnl>> addPadding = AddPadding;

		// Cached delegate
		private static readonly System.Func<wklnl, rhmoy<qphye>, tfblb, ddacc, enxxq<wklnl>> writeRecord = WriteRecord;

		// Cached delegate
		private static readonly System.Func<wklnl, twqcv<byte>, enxxq<twqcv<byte>>> advanceInput = AdvanceInput;


		/// <summary>
		/// Serializes the specified (handshake or alert) protocol message.
		/// </summary>
		/// <param name="contentData">Content of the message.</param>
		/// <param name="recordContentType">Type of the record.</param>
		public enxxq<xolgv> ukuju(twqcv<byte> contentData,
		  idujr recordContentType, rhmoy<qphye> securityData, tfblb writeRecordCounter) {
		  return oclrb(contentData, recordContentType, wiwjy.sdien, securityData, writeRecordCounter);
		}

		/// <summary>
		/// Serializes the specified (handshake or alert) protocol message.
		/// </summary>
		/// <param name="contentData">Content of the message.</param>
		/// <param name="recordContentType">Type of the record.</param>
		public enxxq<xolgv> oclrb(twqcv<byte> contentData, idujr recordContentType,
		  wiwjy version, rhmoy<qphye> securityData, tfblb writeRecordCounter) {
		  try {
		    return Serialize(contentData, recordContentType, securityData, writeRecordCounter, version);
		  } catch (System.Exception ex) {
		    return wahgh.ykhtn(ex);
		  }
		}

		/// <summary>
		/// Serializes the specified (handshake or alert) protocol message.
		/// </summary>
		protected virtual enxxq<xolgv> Serialize(twqcv<byte> contentData,
		  idujr recordContentType, rhmoy<qphye> securityData, tfblb writeRecordCounter, wiwjy version) {
		  // There is one record per started 16384-byte chunk, plus one. Example: 20000 bytes give
		  // recordCount 2.
		  int recordCount = ((contentData.Length >> 14) + 1);
		  checked {
		    // Each record reserves 256 bytes of slack and 5 header bytes. Example: 20000 bytes
		    // need 20000 + 512 + 10 = 20522. Empty content reserves 4096 instead, so 4096 + 256 +
		    // 5 = 4357. Overflow throws OverflowException.
		    int bufferSize = (contentData.Length == 0 ? 4096 : contentData.Length) + (recordCount << 8) + recordCount * 5;

        byte[] buffer = qbjsu<byte>.lsrtl.drslp(bufferSize);
        using (ddacc writer = rfrkf.EmptyByteStream.vndug((twqcv<byte>)buffer)) {
          enxxq<twqcv<byte>> remaining = weexc.jelqm(contentData);
          ulong initialCounter = writeRecordCounter.tanjb;

          // The loop runs at least once, so empty content still produces one record. It stops on
          // the first error or once the input is used up.
          do {
            remaining = weexc.ybpap(
              weexc.oubxh(
                weexc.ybpap(
                  createFragment(remaining.oxhih, recordContentType, version),
                  addPadding,
                  randomGenerator),
                writeRecord,
                securityData,
                writeRecordCounter,
                writer),
              advanceInput,
              remaining.oxhih);

            // The write counter advances once for each record written successfully. The difference
            // from initialCounter becomes the count reported in xolgv.
            if (remaining.htgty) writeRecordCounter.jwxfp();

          } while (remaining.htgty && !remaining.oxhih.uvgli);

          // On success the written bytes are returned together with the number of records used. On
          // failure only the error is passed on.
          return (remaining.htgty)
            ? CreateWriteResult(writeRecordCounter, writer, bufferSize, buffer, initialCounter)
            : new enxxq<xolgv>(remaining.spvvk);
        }
      }
		}

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<twqcv<byte>> AdvanceInput(wklnl record, twqcv<byte> input) {
	    return input.xbhle(record.hhheg.ueruk);
	  }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
	  private static enxxq<vghjf> CreateFragment(twqcv<byte> data,
	    idujr contentType, wiwjy version) {
	    // Each fragment carries at most 16384 bytes of content.
	    int length = System.Math.Min(data.Length, 16384);
	    return new vghjf(contentType, data.Slice(0, length), version);
	  }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
	  private static enxxq<wklnl> AddPadding(vghjf fragment, tjbis random) {
	    twqcv<byte> content = fragment.flvmx;

	    // Random padding is added only to empty fragments of type ckfrg, with the amount obtained
	    // from vqfba with MaxPaddingLength. Every other fragment gets no padding.
	    uint paddingLength = ((content.uvgli && fragment.tsdhe == idujr.ckfrg)
	        ? random.vqfba(MaxPaddingLength) : 0);

	    return new wklnl(fragment, (int)paddingLength);
	  }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<wklnl> WriteRecord(wklnl record, rhmoy<qphye> securityData,
      tfblb writeRecordCounter, ddacc writer) {
      if (securityData.HasValue)
        WriteEncryptedRecord(record, securityData.Value(), writeRecordCounter, writer);
      else WritePlainRecord(record.hhheg, writer);
      return record;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void WritePlainRecord(vghjf fragment, ddacc writer) {
      WriteHeader(writer, fragment.tsdhe, fragment.khdse);
      writer.qisrb(fragment.ueruk);
      nabgr.zdcua(writer, fragment.flvmx);
    }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
	  private static void WriteEncryptedRecord(wklnl record, vyven security,
	    vefmy writeRecordCounter, ddacc writer) {
	    // The extra byte holds the inner content type, which is written after the content and
	    // before the padding.
	    int innerLength = record.suftr + 1;
	    // The length on the wire also includes the authentication tag.
	    int recordLength = innerLength + (int)security.anjrl;

	    int requiredLength = writer.aqqzp + 5 + recordLength;
	    // The writer is enlarged when the header, the inner plaintext and the tag would not fit
	    // into its current capacity.
	    if (writer.woskz < requiredLength) writer.eyniv = requiredLength;

	    // The outer header of an encrypted record always uses content type ckfrg and version
	    // sdien, whatever the inner type and the requested version are.
	    WriteHeader(writer, idujr.ckfrg, wiwjy.sdien);
	    writer.qisrb((ushort)recordLength);

	    // This span is reserved at the current writer position before the content is written. It
	    // is then encrypted in place and covers content, type byte and padding.
	    twqcv<byte> encrypted = vjijm.bdsxi(writer, 0, innerLength);

	    nabgr.zdcua(writer, record.wyugl);
	    writer.knwvg((byte)record.clhrj);
	    writer.kwtad(record.eajwx);

	    // The nonce comes from the current write counter, which is advanced only after this record
	    // has been written.
	    nemqc.jbfnp(security.guimo, security.lyzqb, writeRecordCounter.tanjb);
	    bqnly additionalData = fbwgb.mugih(recordLength,
	      idujr.ckfrg, security.azznp());

	    twqcv<byte> tag = vjijm.bdsxi(writer, 0, (int)(security.anjrl));
	    security.drcpo(encrypted, encrypted, security.lyzqb, tag, (twqcv<byte>)(additionalData));
	    // The tag is written right after the ciphertext, so the position is moved past it by hand.
	    writer.aqqzp += (int)security.anjrl;
	  }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
	  private static void WriteHeader(ddacc writer, idujr contentType, wiwjy version) {
	    writer.knwvg((byte)contentType);
	    writer.qisrb((ushort)version);
	  }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
	  private static xolgv CreateWriteResult(tfblb writeRecordCounter, ddacc writer,
	    int bufferSize, byte[] buffer, ulong initialCounter) {
      twqcv<byte> record = writer.vgtka();
      ulong usedCount = writeRecordCounter.tanjb - initialCounter;
      return new xolgv(record, usedCount);
    }

		/// <summary>
		/// Dispose method that releases all managed resources
		/// </summary>
		protected virtual void Dispose(bool disposing) {
		  if (disposing) randomGenerator.Dispose();
		}


		/// <summary>
		/// Releases all resources used by this <see cref="oxssu" />.
		/// </summary>
		public void Dispose() {
		  Dispose(true);
		}

	} // oxssu
}
