namespace galnovex {
	#pragma warning disable 1591
	using System;
	using System.Runtime.CompilerServices;
	#pragma warning restore 1591

	internal class RecordDeserializer : asgdi {

	  public const string CipherTextMaxSizeExceeded = "TLS cipher text max size exceeded. The length MUST NOT exceed 2 ^ 14 + 256 bytes.";
	  public const string PlainTextMaxSizeExceeded = "TLS plain text max size exceeded. The length MUST NOT exceed 16384 bytes.";
	  public const string InnerPlainTextMaxSizeExceeded = "TLS inner plain text max size exceeded. The length MUST NOT exceed  2 ^ 14 + 1  bytes.";
	  public const string OnlyPadding = "Clear text contains only zero bytes (padding).";
	  public const string WrongContentType = "Unknown record content type.";
	  public const string EmptyRecordNotAllowed = "Handshake and alert protocols does not allow empty record.";

		/// <summary>
		/// Decrypted record.
		/// </summary>
		protected struct DecryptedRecord {

		  public DecryptedRecord(twqcv<byte> content, idujr contentType, bool usedBackingArray) {
		    Content = content;
		    ContentType = contentType;
		    UsedBackingArray = usedBackingArray;
		  }

			/// <summary>
			/// Message content.
			/// </summary>
			[twiit]
			public twqcv<byte> Content;
			/// <summary>
			/// Type of record.
			/// </summary>
			[twiit]
			public idujr ContentType;
			/// <summary>
			/// True when backing array was used for decryption.
			/// </summary>
			[twiit]
			public bool UsedBackingArray;

		} // DecryptedRecord

		// Cached delegate
		private static readonly dpcen<DecryptedRecord, enxxq<DecryptedRecord>> maxPlainTextSizeCheck = CheckMaxPlainTextSize;

		// Cached delegate
		private static readonly dpcen<DecryptedRecord, enxxq<DecryptedRecord>> contentRulesCheck = CheckContentTypeAndContentRules;

		private readonly System.Func<twqcv<byte>, rhmoy<yguvg>, rvwbu, idujr, enxxq<DecryptedRecord>> decrypt;


		// Cached delegate
		private static readonly System.Func<DecryptedRecord, tmiuf, twqcv<byte>, twqcv<byte>, enxxq<nfyxl>> resultFactory = CreateResult;

		/// <summary>
		/// Creates new instance.
		/// </summary>
		/// <param name="bigEndianReaderPool">Instance of BigEndianReader.</param>
		public RecordDeserializer(mdwyw bigEndianReaderPool) {
		  if (bigEndianReaderPool == null)
		    throw new System.ArgumentNullException("bigEndianReaderPool");
	    decrypt = TryDecrypt;
		  readerPool = bigEndianReaderPool;
		}

	  private readonly mdwyw readerPool;

		public enxxq<nfyxl> fwymn(twqcv<byte> data, rhmoy<tmiuf> header,
		  rhmoy<yguvg> securityData, rvwbu readRecordCounter) {
		  try {
		    // Empty input yields the shared Empty result. Any exception thrown while reading is
		    // turned into an error result instead of escaping.
		    return data.uvgli ? nfyxl.Empty : DeserializeRecord(data, header, securityData, readRecordCounter);
		  } catch (System.Exception ex) {
		    return wahgh.ykhtn(ex);
		  }
		}

		/// <summary>
		/// Tries to decrypt if possible.
		/// </summary>
		protected virtual enxxq<DecryptedRecord> TryDecrypt(twqcv<byte> data, rhmoy<yguvg> securityData,
		  rvwbu readRecordCounter, idujr contentType) {
		  return !securityData.hwmbj
		    ? new DecryptedRecord(data, contentType, false)
		    : DecryptRecord(data, securityData.ybkkv(), readRecordCounter, contentType);
		}

		/// <summary>
		/// Tries to decrypt with provided SecurityData.
		/// </summary>
		protected virtual enxxq<DecryptedRecord> DecryptRecord(twqcv<byte> data, locra security,
		  rvwbu readRecordCounter, idujr contentType) {
		  // Records of content type raham that are exactly 2 bytes long, and all jumfq records,
		  // pass through undecrypted even when keys are present.
		  if (contentType == idujr.raham && data.qbpqu == 2) {
		    return new DecryptedRecord(data, contentType, false);
		  }

		  if (contentType == idujr.jumfq) {
		    return new DecryptedRecord(data, contentType, false);
		  }

		  bqnly additionalData = fbwgb.mugih(data.qbpqu, contentType,
		    security.azznp());

		  // The authentication tag is the last anjrl bytes of the record body, and the ciphertext
		  // is everything before it. A body shorter than the tag length cannot be split this way.
		  drrbp tag = new drrbp(
		    data.xbhle(data.qbpqu - (int)(security.anjrl)),
		    security.anjrl);

		  // The nonce is built from the read counter before decryption. The counter is only
		  // advanced after a successful read, so it must still hold this record's number here.
		  nemqc.jbfnp(security.guimo, security.lyzqb, readRecordCounter.bcspl);
		  twqcv<byte> cipherText = data.plpfo(0, data.qbpqu - (int)(security.anjrl));
		  // Note: input and output of the decryption are the same array
		  twqcv<byte> plainText = cipherText.cfybq();
		  try {
		    security.ycixp(plainText, plainText, security.lyzqb, (twqcv<byte>)(tag), (twqcv<byte>)(additionalData));
		  } catch (System.Exception ex) {
		    mvphh.cgqfx(ex);
		    return wahgh.zzkwx(ex);
		  }

		  // RFC 8446, appendix E.1.3.  Record Padding, MUST check for plain text length. It MUST NOT be more than 2 ^ 14 + 1.
		  if (plainText.qbpqu > 16385) {
		    return wahgh.fxxqn("RecordDeserializer/DecryptRecord - " + InnerPlainTextMaxSizeExceeded);
		  }

		  // RFC 8446, section 5.2, pad byte MUST be 0.
		  // TrimRange(TLSPlaintext) = TLSInnerPlaintext.content + TLSInnerPlaintext.ContentType + zeros
		  int end = plainText.qbpqu - 1;
		  for (; end >= 0; end--) if (plainText[end] != 0) break;
		  // A plaintext made only of zero bytes has no content type byte, so it is rejected
		  // instead of producing an empty inner plaintext.
		  if (end < 0) {
		    return wahgh.kykcu("RecordDeserializer/DecryptRecord - " + OnlyPadding);
		  }

		  twqcv<byte> innerPlainText = plainText.plpfo(0, end + 1);
		  idujr innerContentType = (idujr)innerPlainText[innerPlainText.qbpqu - 1];
	    enxxq<njvcl> check = CheckContentType(innerContentType);
		  if (check.upylm) return check.spvvk;
		  return new DecryptedRecord(innerPlainText.plpfo(0, innerPlainText.qbpqu - 1), innerContentType, true);
		}

		/// <summary>
		/// Returns an error when check
		/// of length of encrypted data fails.
		/// </summary>
		protected virtual enxxq<njvcl> CheckMaxCipherTextLength(ushort length) {
		  if (!tmiuf.dpbfa(length))
		    return wahgh.fxxqn("RecordDeserializer/CheckMaxCipherTextLength - " + CipherTextMaxSizeExceeded);
		  return njvcl.hxcng;
		}

		/// <summary>
		/// Returns an error when check
		/// of content type fails (when content type is not known).
		/// </summary>
		/// <param name="contentType">Type of content.</param>
		protected virtual enxxq<njvcl> CheckContentType(idujr contentType) {
		  if (ryxku.tjpwg(contentType))
		    return njvcl.hxcng;
		  else return wahgh.kykcu("RecordDeserializer/CheckContentType - " + WrongContentType);
		}

		// deserialization part
		private enxxq<nfyxl> DeserializeRecord(twqcv<byte> data, rhmoy<tmiuf> header,
		  rhmoy<yguvg> securityData, rvwbu readRecordCounter) {
		  twqcv<byte> record = data;
		  // Check for TlsPlainText or TlsCiphertext header
		  if (record.qbpqu < 5) {
		    return new nfyxl(mvaww.ngaii,
		      twqcv<byte>.nmkwy, twqcv<byte>.nmkwy, record,
		      (idujr)(byte)0, default(System.Nullable<bool>),
		      rhmoy<tmiuf>.tlfzp, 0);
		  }

		  tmiuf recordHeader;
	    // The header is parsed and checked only when the caller did not pass one in. A header
	    // passed in is used without the content type and length checks.
	    if (header.jjcvu) {
		    idujr contentType;
		    wiwjy version;
		    ushort length;
		    // Process header
		    using (teddo reader = readerPool.skiba(record)) {
		      contentType = (idujr)(reader.pdokr());
		      enxxq<njvcl> contentTypeCheck = CheckContentType(contentType);
		      if (contentTypeCheck.upylm) return (enxxq<nfyxl>)contentTypeCheck.spvvk;

		      version = (wiwjy)(reader.iefhy());
		      length = reader.iefhy();
		    }

		    enxxq<njvcl> lengthCheck = CheckMaxCipherTextLength(length);
		    if (lengthCheck.upylm) return (enxxq<nfyxl>)lengthCheck.spvvk;
		    recordHeader = new tmiuf(contentType, version, length);
	    } else {
	      recordHeader = header.ybkkv();
	    }

	    // The body always starts after the 5 header bytes, even when the caller supplied an
	    // already parsed header.
	    twqcv<byte> body = record.xbhle(5);
		  // The record is incomplete. The whole input is returned as Remaining together with the
		  // shortfall. Example: a header length of 100 and 60 body bytes give MissingByteCount 40.
		  if (body.qbpqu < recordHeader.uvlat) {
		    return new nfyxl(mvaww.ngaii,
		      twqcv<byte>.nmkwy, twqcv<byte>.nmkwy, record, recordHeader.kfjdd,
		      default(System.Nullable<bool>), recordHeader,
		      recordHeader.uvlat - body.qbpqu);
		  }

		  twqcv<byte> rest = body.xbhle(recordHeader.uvlat);

      // The order is decrypt, then the plaintext size limit, then the empty-content rules, then
      // building the result. The first failure skips every later step.
      enxxq<nfyxl> result =
        weexc.oubxh(
          weexc.qnmhg(
            weexc.qnmhg(
              decrypt(body.plpfo(0, recordHeader.uvlat), securityData, readRecordCounter, recordHeader.kfjdd),
              maxPlainTextSizeCheck),
            contentRulesCheck),
          resultFactory,
          recordHeader,
          rest,
          record);

      // The read counter advances only for successfully read records that are not jumfq, which
      // keeps it matching the nonce used for the next encrypted record.
      if (result.htgty && result.oxhih.lyxka != idujr.jumfq)
        readRecordCounter.htovh();

      // On failure, any bytes that follow this record are attached to the error through fgekb, so
      // the caller can still reach them.
      if (result.upylm && !rest.uvgli)
        result = (enxxq<nfyxl>)result.spvvk.fgekb((object)rest);

      return result;
	  }

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<nfyxl> CreateResult(DecryptedRecord decrypted, tmiuf header,
      twqcv<byte> remaining, twqcv<byte> data) {
        // RecordBytes covers the 5 header bytes plus the decrypted content length, not the length
        // of the ciphertext on the wire.
        return new nfyxl(mvaww.rqqst,
          data.plpfo(0, 5 + decrypted.Content.qbpqu),
          decrypted.Content, remaining,
          decrypted.ContentType, new System.Nullable<bool>(decrypted.UsedBackingArray),
          header, 0);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<DecryptedRecord> CheckMaxPlainTextSize(DecryptedRecord decrypted) {
      // The limit applies after padding and the content type byte are removed. At most 16384 bytes
      // of content are allowed.
      if (decrypted.Content.qbpqu > 16384)
        return wahgh.fxxqn("RecordDeserializer/checkMaxPlainTextSize - " + PlainTextMaxSizeExceeded);

      return decrypted;
    }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<DecryptedRecord> CheckContentTypeAndContentRules(DecryptedRecord decrypted) {
      // Empty content is allowed for other content types, but not for raham or nqlwy.
      if (decrypted.Content.uvgli) {
        if (decrypted.ContentType == idujr.raham ||
	        decrypted.ContentType == idujr.nqlwy) {
          return wahgh.kykcu("RecordDeserializer/checkContentTypeAndContentRules - " + EmptyRecordNotAllowed);
        }
      }

      return decrypted;
    }

  private static void CheckReadRecordCounter(rvwbu readRecordCounter) {
    if (readRecordCounter == null)
      throw new System.ArgumentNullException("readRecordCounter");
  }

	} // RecordDeserializer


	internal class RecordSerializer : zemfg, System.IDisposable {

		private const uint MaxPaddingLength = 4096u;

		private readonly tjbis randomGenerator;
		public RecordSerializer(tjbis randomBytesGenerator) {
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
		public enxxq<WriteResult> ukuju(twqcv<byte> contentData,
		  idujr recordContentType, rhmoy<qphye> securityData, tfblb writeRecordCounter) {
		  return oclrb(contentData, recordContentType, wiwjy.sdien, securityData, writeRecordCounter);
		}

		/// <summary>
		/// Serializes the specified (handshake or alert) protocol message.
		/// </summary>
		/// <param name="contentData">Content of the message.</param>
		/// <param name="recordContentType">Type of the record.</param>
		public enxxq<WriteResult> oclrb(twqcv<byte> contentData, idujr recordContentType,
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
		protected virtual enxxq<WriteResult> Serialize(twqcv<byte> contentData,
		  idujr recordContentType, rhmoy<qphye> securityData, tfblb writeRecordCounter, wiwjy version) {
		  // There is one record per started 16384-byte chunk, plus one. Example: 20000 bytes give
		  // recordCount 2.
		  int recordCount = ((contentData.qbpqu >> 14) + 1);
		  checked {
		    // Each record reserves 256 bytes of slack and 5 header bytes. Example: 20000 bytes
		    // need 20000 + 512 + 10 = 20522. Empty content reserves 4096 instead, so 4096 + 256 +
		    // 5 = 4357. Overflow throws OverflowException.
		    int bufferSize = (contentData.qbpqu == 0 ? 4096 : contentData.qbpqu) + (recordCount << 8) + recordCount * 5;

        byte[] buffer = qbjsu<byte>.lsrtl.drslp(bufferSize);
        using (ddacc writer = rfrkf.ayhmb.vndug((twqcv<byte>)buffer)) {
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
            // from initialCounter becomes the count reported in WriteResult.
            if (remaining.htgty) writeRecordCounter.jwxfp();

          } while (remaining.htgty && !remaining.oxhih.uvgli);

          // On success the written bytes are returned together with the number of records used. On
          // failure only the error is passed on.
          return (remaining.htgty)
            ? CreateWriteResult(writeRecordCounter, writer, bufferSize, buffer, initialCounter)
            : new enxxq<WriteResult>(remaining.spvvk);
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
	    int length = System.Math.Min(data.qbpqu, 16384);
	    return new vghjf(contentType, data.plpfo(0, length), version);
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
      if (securityData.hwmbj)
        WriteEncryptedRecord(record, securityData.ybkkv(), writeRecordCounter, writer);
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
	  private static WriteResult CreateWriteResult(tfblb writeRecordCounter, ddacc writer,
	    int bufferSize, byte[] buffer, ulong initialCounter) {
      twqcv<byte> record = writer.vgtka();
      ulong usedCount = writeRecordCounter.tanjb - initialCounter;
      return new WriteResult(record, usedCount);
    }

		/// <summary>
		/// Dispose method that releases all managed resources
		/// </summary>
		protected virtual void Dispose(bool disposing) {
		  if (disposing) randomGenerator.Dispose();
		}


		/// <summary>
		/// Releases all resources used by this <see cref="RecordSerializer" />.
		/// </summary>
		public void Dispose() {
		  Dispose(true);
		}

	} // RecordSerializer


	/// <summary>
	/// Write result.
	/// </summary>
	internal struct WriteResult {

    public WriteResult(twqcv<byte> record, ulong encryptedByteCount) {
      this.record = record;
      this.encryptedByteCount = encryptedByteCount;
    }

		/// <summary>
		/// Serialized record.
		/// </summary>
		[twiit]
		private twqcv<byte> record;

		/// <summary>
		/// How many bytes were used for encryption (hidden padding bytes are not counted here).
		/// </summary>
		[twiit]
		private ulong encryptedByteCount;

    /// <summary>
    /// Serialized record.
    /// </summary>
    public twqcv<byte> Record {
      get { return record; }
    }

    /// <summary>
    /// How many bytes were used for encryption (hidden padding bytes are not counted here).
    /// </summary>
    public ulong EncryptedByteCount {
      get { return encryptedByteCount; }
    }

	} // WriteResult


	/// <summary>
	/// Allows only read-only usage.
	/// </summary>
	internal struct SecretContext : System.IEquatable<SecretContext> {

		public SecretContext(twqcv<byte> context) {
			this = default(SecretContext);
			value = context;
			isInitialized = true;
		}

		[twiit]
		private twqcv<byte> value;
		[twiit]
		private bool isInitialized;

	  public bool IsInitialized {
	    get {return isInitialized;}
	  }

		public twqcv<byte> Value {
			get {return value;}
		}

		/// <summary>
		/// Equality compares only the context bytes. A default instance and an initialized one
		/// holding the same value are equal.
		/// </summary>
		public bool Equals(SecretContext other) {
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj) {
			if (obj == null) return false;
			return obj is SecretContext && Equals((SecretContext)obj);
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}

		public static implicit operator twqcv<byte> (SecretContext context) {
			// Reading a default instance through this conversion throws.
			if (!context.IsInitialized) mvphh.xvcdw<SecretContext>();
			return context.Value;
		}

	} // SecretContext

	internal static class SecretExpansion {
		/// <summary>
		/// Expands the given secret with a label and context to the hash length.
		/// </summary>
		/// <param name="secret">Given secret.</param>
		/// <param name="label">Label.</param>
		/// <param name="context">Context.</param>
		/// <param name="hashingAlgorithm">Algorithm for hashing.</param>
		/// <returns>Expanded secret.</returns>
		public static qebve DeriveSecret(qebve secret, ivzgx label,
		  adims context, Rebex.Security.Cryptography.HashingAlgorithmId hashingAlgorithm) {
			// The output length equals the hash length of the chosen algorithm.
			return ExpandLabel(secret, label, (SecretContext)context, (int)hzbcf.ifgmo(hashingAlgorithm), hashingAlgorithm);
		}

		/// <summary>
		/// Expands the given secret with a label and context to the given length.
		/// </summary>
		/// <param name="secret">Given secret.</param>
		/// <param name="label">Label.</param>
		/// <param name="context">Context.</param>
		/// <param name="lengthInBytes">Length in bytes.</param>
		/// <param name="hashingAlgorithm">Algorithm for hashing.</param>
		/// <returns>Expanded secret.</returns>
		public static qebve ExpandLabel(qebve secret, ivzgx label, SecretContext context,
		  int lengthInBytes, Rebex.Security.Cryptography.HashingAlgorithmId hashingAlgorithm) {
			twqcv<byte> info = CreateLabel(label, context, lengthInBytes);
			entfv expanded = vxlma.kbcdz((epfek)secret, info,
			  (int)hzbcf.ifgmo(hashingAlgorithm), lengthInBytes, hashingAlgorithm);

			hdzdt.xyckz(info);
			return (qebve)expanded;
		}

		private static twqcv<byte> CreateLabel(ivzgx label, SecretContext context, int lengthInBytes) {
			twqcv<byte> bytes = context.Value;
			int contextLength = bytes.qbpqu;
			bytes = label.dkqxx;
			int labelLength = bytes.qbpqu;

			// The 4 extra bytes are a 2-byte output length, a 1-byte label length and a 1-byte
			// context length. Example: a 10-byte label and a 32-byte context give 46 bytes.
			int length = 4 + labelLength + contextLength;

			twqcv<byte> result = eyczm.ruzyn(qbjsu<byte>.lsrtl.drslp(length), 0, length);

			using (ddacc writer = rfrkf.ayhmb.vndug(result)) {
				// The output length is written as 16 bits, and the label and context lengths as
				// single bytes. Each of them must fit in that width, or the cast drops the high
				// bits.
				writer.qisrb((ushort)lengthInBytes);
				writer.knwvg((byte)labelLength);
				nabgr.zdcua(writer, label);
				writer.knwvg((byte)contextLength);
				nabgr.zdcua(writer, context);
			}

			return result;
		}
	} // SecretExpansion
}
