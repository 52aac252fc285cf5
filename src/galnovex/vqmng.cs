/*
 * Record reader: decrypts a received TLS record and checks its size and content rules.
 */
namespace galnovex {
	#pragma warning disable 1591
	using System;
	using System.Runtime.CompilerServices;
	#pragma warning restore 1591

	internal class vqmng : asgdi {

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
		public vqmng(mdwyw bigEndianReaderPool) {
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
		  return !securityData.HasValue
		    ? new DecryptedRecord(data, contentType, false)
		    : DecryptRecord(data, securityData.Value(), readRecordCounter, contentType);
		}

		/// <summary>
		/// Tries to decrypt with provided SecurityData.
		/// </summary>
		protected virtual enxxq<DecryptedRecord> DecryptRecord(twqcv<byte> data, locra security,
		  rvwbu readRecordCounter, idujr contentType) {
		  // Records of content type raham that are exactly 2 bytes long, and all jumfq records,
		  // pass through undecrypted even when keys are present.
		  if (contentType == idujr.raham && data.Length == 2) {
		    return new DecryptedRecord(data, contentType, false);
		  }

		  if (contentType == idujr.jumfq) {
		    return new DecryptedRecord(data, contentType, false);
		  }

		  bqnly additionalData = fbwgb.mugih(data.Length, contentType,
		    security.azznp());

		  // The authentication tag is the last anjrl bytes of the record body, and the ciphertext
		  // is everything before it. A body shorter than the tag length cannot be split this way.
		  drrbp tag = new drrbp(
		    data.xbhle(data.Length - (int)(security.anjrl)),
		    security.anjrl);

		  // The nonce is built from the read counter before decryption. The counter is only
		  // advanced after a successful read, so it must still hold this record's number here.
		  nemqc.jbfnp(security.guimo, security.lyzqb, readRecordCounter.bcspl);
		  twqcv<byte> cipherText = data.Slice(0, data.Length - (int)(security.anjrl));
		  // Note: input and output of the decryption are the same array
		  twqcv<byte> plainText = cipherText.cfybq();
		  try {
		    security.ycixp(plainText, plainText, security.lyzqb, (twqcv<byte>)(tag), (twqcv<byte>)(additionalData));
		  } catch (System.Exception ex) {
		    mvphh.cgqfx(ex);
		    return wahgh.zzkwx(ex);
		  }

		  // RFC 8446, appendix E.1.3.  Record Padding, MUST check for plain text length. It MUST NOT be more than 2 ^ 14 + 1.
		  if (plainText.Length > 16385) {
		    return wahgh.fxxqn("vqmng/DecryptRecord - " + InnerPlainTextMaxSizeExceeded);
		  }

		  // RFC 8446, section 5.2, pad byte MUST be 0.
		  // TrimRange(TLSPlaintext) = TLSInnerPlaintext.content + TLSInnerPlaintext.ContentType + zeros
		  int end = plainText.Length - 1;
		  for (; end >= 0; end--) if (plainText[end] != 0) break;
		  // A plaintext made only of zero bytes has no content type byte, so it is rejected
		  // instead of producing an empty inner plaintext.
		  if (end < 0) {
		    return wahgh.kykcu("vqmng/DecryptRecord - " + OnlyPadding);
		  }

		  twqcv<byte> innerPlainText = plainText.Slice(0, end + 1);
		  idujr innerContentType = (idujr)innerPlainText[innerPlainText.Length - 1];
	    enxxq<njvcl> check = CheckContentType(innerContentType);
		  if (check.upylm) return check.spvvk;
		  return new DecryptedRecord(innerPlainText.Slice(0, innerPlainText.Length - 1), innerContentType, true);
		}

		/// <summary>
		/// Returns an error when check
		/// of length of encrypted data fails.
		/// </summary>
		protected virtual enxxq<njvcl> CheckMaxCipherTextLength(ushort length) {
		  if (!tmiuf.dpbfa(length))
		    return wahgh.fxxqn("vqmng/CheckMaxCipherTextLength - " + CipherTextMaxSizeExceeded);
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
		  else return wahgh.kykcu("vqmng/CheckContentType - " + WrongContentType);
		}

		// deserialization part
		private enxxq<nfyxl> DeserializeRecord(twqcv<byte> data, rhmoy<tmiuf> header,
		  rhmoy<yguvg> securityData, rvwbu readRecordCounter) {
		  twqcv<byte> record = data;
		  // Check for TlsPlainText or TlsCiphertext header
		  if (record.Length < 5) {
		    return new nfyxl(mvaww.ngaii,
		      twqcv<byte>.nmkwy, twqcv<byte>.nmkwy, record,
		      (idujr)(byte)0, default(System.Nullable<bool>),
		      rhmoy<tmiuf>.tlfzp, 0);
		  }

		  tmiuf recordHeader;
	    // The header is parsed and checked only when the caller did not pass one in. A header
	    // passed in is used without the content type and length checks.
	    if (header.NoValue) {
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
	      recordHeader = header.Value();
	    }

	    // The body always starts after the 5 header bytes, even when the caller supplied an
	    // already parsed header.
	    twqcv<byte> body = record.xbhle(5);
		  // The record is incomplete. The whole input is returned as Remaining together with the
		  // shortfall. Example: a header length of 100 and 60 body bytes give MissingByteCount 40.
		  if (body.Length < recordHeader.uvlat) {
		    return new nfyxl(mvaww.ngaii,
		      twqcv<byte>.nmkwy, twqcv<byte>.nmkwy, record, recordHeader.kfjdd,
		      default(System.Nullable<bool>), recordHeader,
		      recordHeader.uvlat - body.Length);
		  }

		  twqcv<byte> rest = body.xbhle(recordHeader.uvlat);

      // The order is decrypt, then the plaintext size limit, then the empty-content rules, then
      // building the result. The first failure skips every later step.
      enxxq<nfyxl> result =
        weexc.oubxh(
          weexc.qnmhg(
            weexc.qnmhg(
              decrypt(body.Slice(0, recordHeader.uvlat), securityData, readRecordCounter, recordHeader.kfjdd),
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
          data.Slice(0, 5 + decrypted.Content.Length),
          decrypted.Content, remaining,
          decrypted.ContentType, new System.Nullable<bool>(decrypted.UsedBackingArray),
          header, 0);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<DecryptedRecord> CheckMaxPlainTextSize(DecryptedRecord decrypted) {
      // The limit applies after padding and the content type byte are removed. At most 16384 bytes
      // of content are allowed.
      if (decrypted.Content.Length > 16384)
        return wahgh.fxxqn("vqmng/checkMaxPlainTextSize - " + PlainTextMaxSizeExceeded);

      return decrypted;
    }

	  [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static enxxq<DecryptedRecord> CheckContentTypeAndContentRules(DecryptedRecord decrypted) {
      // Empty content is allowed for other content types, but not for raham or nqlwy.
      if (decrypted.Content.uvgli) {
        if (decrypted.ContentType == idujr.raham ||
	        decrypted.ContentType == idujr.nqlwy) {
          return wahgh.kykcu("vqmng/checkContentTypeAndContentRules - " + EmptyRecordNotAllowed);
        }
      }

      return decrypted;
    }

  private static void CheckReadRecordCounter(rvwbu readRecordCounter) {
    if (readRecordCounter == null)
      throw new System.ArgumentNullException("readRecordCounter");
  }

	} // vqmng
}
