/*
 * One TLS record as read from the wire: its kind (buovj: whole, still missing bytes, or nothing),
 * content type (lyxka), the record's bytes (vuoir), its plaintext content (rxocg) and the bytes
 * after it (tslzd). pncgt flags a handshake record whose messages go on in the next record.
 */
namespace galnovex
{
	internal class nfyxl {

		private rhmoy<tmiuf> header;
		private int missingByteCount;
		private System.Nullable<bool> usedBackingArray;
		private bool isKnownFragmentedHandshakeRecord;
		private mvaww type;
		private twqcv<byte> recordBytes;
		private idujr contentType;
		private twqcv<byte> content;
		private twqcv<byte> remaining;

		private static nfyxl empty;
		static nfyxl() {
			Empty = new nfyxl(mvaww.zgpoe, twqcv<byte>.nmkwy,
				twqcv<byte>.nmkwy, twqcv<byte>.nmkwy, (idujr)(byte)0x17, default(System.Nullable<bool>), rhmoy<tmiuf>.tlfzp, 0);
		}
		public nfyxl(mvaww type, twqcv<byte> recordBytes, twqcv<byte> content,
			twqcv<byte> remaining, idujr contentType, System.Nullable<bool> usedBackingArray,
			rhmoy<tmiuf> header, int missingByteCount = 0) {
			// A default type value is refused, so every result carries an explicit kind.
			if (type == default(mvaww))
				throw new System.ArgumentNullException("type");
			buovj = type;
			vuoir = recordBytes;
			rxocg = content;
			tslzd = remaining;
			lyxka = contentType;
			myifu = usedBackingArray;
			MissingByteCount = missingByteCount;
			Header = header;
		}

		public rhmoy<tmiuf> Header {
			get {return header;}
			private set {header = value;}
		}

		public int MissingByteCount {
			get {return missingByteCount;}
			private set {missingByteCount = value;}
		}

		public System.Nullable<bool> myifu {
			get {return usedBackingArray;}
			private set {usedBackingArray = value;}
		}

		public bool vzrkq {
			get {return isKnownFragmentedHandshakeRecord;}
			private set {isKnownFragmentedHandshakeRecord = value;}
		}

		// Type of message
		public mvaww buovj {
			get {return type;}
			private set {type = value;}
		}

		public twqcv<byte> vuoir {
			get {return recordBytes;}
			private set {recordBytes = value;}
		}
		public idujr lyxka {
			get {return contentType;}
			private set {contentType = value;}
		}

		public twqcv<byte> rxocg {
			get {return content;}
			private set {content = value;}
		}

		public twqcv<byte> tslzd {
			get {return remaining;}
			private set {remaining = value;}
		}


		public static nfyxl Empty {
			get {return empty;}
			private set {empty = value;}
		}


		public nfyxl pncgt() {
			// Only records of content type nqlwy can be flagged as fragmented handshake records. Any
			// other type throws.
			if (lyxka != idujr.nqlwy)
				throw new System.InvalidOperationException();
			vzrkq = true;
			return this;
		}

		public override string ToString() {
			return vsbil.uowke("nfyxl - ContentType: {0}, FragmentStart: {1}, IsKnownFragmentedHandshakeRecord: {2}, Type: {3}",
				lyxka, tslzd, vzrkq, buovj);
		}

		public static nfyxl FromRemaining(twqcv<byte> remaining) {
			return new nfyxl(mvaww.zgpoe, twqcv<byte>.nmkwy, twqcv<byte>.nmkwy, remaining ,
				(idujr)(byte)0, default(System.Nullable<bool>), rhmoy<tmiuf>.tlfzp, 0);
		}

	}
}
