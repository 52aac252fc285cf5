/*
 * Exposes a fixed range of a cmgly as a stream, the local disk as a rilnk, and any stream as a
 * delegate-driven view. lxphl keeps its own cursor from zero to its count and moves the shared
 * inner stream's position only for the length of each read or write, restoring it afterwards.
 * rview works through System.IO and sends each failure through one translation routine that turns
 * it into an ystob. Its nested enumerator yields "." and ".." before the real entries, and opened
 * files are wrapped in a nested simjn subclass. nxbxa forwards every stream member to a delegate
 * in a tanfl mapping, which febpv fills from an existing stream and lets a caller adjust.
 */
using System;
using System.IO;
using SEXC = System.Exception;
using SAXC = System.ArgumentException;
using SNSEX = System.NotSupportedException;
using SINOPEX = System.InvalidOperationException;

namespace galnovex {
	// A view over a range of a chunked memory stream.
	internal class lxphl : Stream {
		/// <summary>
		/// Size of each Read call made by fkkpf and fiffi.
		/// </summary>
		private const int BufferSize = 1024;
		/// <summary>
		/// Starting value for the read count so the copy loops run at least once; a later Read
		/// returning 0 ends them.
		/// </summary>
		private const int NothingRead = -1;
		/// <summary>
		/// Cursor relative to the start of the view, kept between 0 and gcwjz by the Position
		/// setter.
		/// </summary>
		private long positionValue;
		/// <summary>
		/// Inner stream that may be shared; its own Position is saved and restored around every
		/// access.
		/// </summary>
		private cmgly streamValue;
		/// <summary>
		/// Holds count - 1, the last index ecwiz accepts; it is -1 for an empty view.
		/// </summary>
		private long lastIndexValue;
		private long startIndexValue;
		private long countValue;
		/// <summary>
		/// Selects whether CheckIndex enforces the view's bounds.
		/// </summary>
		private ozdjn typeValue;

		/// <summary>
		/// The constructor rejects xjvfo, mhquu turns off the bounds checks in CheckIndex, and
		/// czaco keeps them.
		/// </summary>
		public enum ozdjn {
			xjvfo, mhquu, czaco
		}

		public lxphl(cmgly chunkedMemoryStream, long startIndex, long count, ozdjn type) {
			// Check the arguments.
			if (chunkedMemoryStream == null)
				throw new ArgumentNullException(nameof(chunkedMemoryStream));

			// An empty inner stream rejects every start index: with Length 0, startIndex 0 fails
			// because 0 > -1.
			if (startIndex < 0 || startIndex > chunkedMemoryStream.Length - 1)
				throw new System.ArgumentOutOfRangeException(nameof(startIndex));

			// Example: startIndex 4 and count 6 over an inner Length of 10 give 4 + 5 = 9, which
			// passes; count 7 gives 10 and throws. A count of 0 gives xflve -1 and passes.
			xflve = count - 1;
			if (startIndex + xflve >= chunkedMemoryStream.Length)
				throw new ArgumentOutOfRangeException(nameof(count));

			if (type == ozdjn.xjvfo)
				throw new ArgumentException(nameof(type));

			// Save to the fields.
			quwzb = startIndex;
			gcwjz = count;
			gebxg = type;

			// Store the reference to ChunkedMemoryStream.
			hdnxb = chunkedMemoryStream;
			// Goes through the setter, so the starting cursor also passes CheckIndex.
			Position = 0;
		}

		public cmgly hdnxb { get { return streamValue; } private set { streamValue = value; } }

		public long xflve { get { return lastIndexValue; } private set { lastIndexValue = value; } }

		public long quwzb { get { return startIndexValue; } private set { startIndexValue = value; } }

		public long gcwjz { get { return countValue; } private set { countValue = value; } }

		/// <summary>
		/// Unlike the other properties this setter is public, so the check mode can change after
		/// construction and affects every later Position or Write check.
		/// </summary>
		public ozdjn gebxg { get { return typeValue; } set { typeValue = value; } }

		public override bool CanRead {
			get { return hdnxb.CanRead; }
		}

		public override bool CanSeek {
			get { return hdnxb.CanSeek; }
		}

		public override bool CanWrite {
			get { return hdnxb.CanWrite; }
		}

		public override long Length {
			get { return gcwjz; }
		}

		public override long Position {
			get { return positionValue; }
			set {
				// In czaco mode any value outside 0..gcwjz throws here, so the clamping below only
				// acts in mhquu mode. Example: with count 10, setting 15 stores 10 and setting -3
				// stores 0. A value equal to gcwjz marks the end of the view.
				CheckIndex(value, () => dbrab.jsxtt(nameof(value), value, "Argument is out of range of valid values."));
				if (value < 0)
					positionValue = 0;
				else if (value > gcwjz)
					positionValue = gcwjz;
				else
					positionValue = value;
			}
		}

		public override void Flush() {
			hdnxb.Flush();
		}

		public override long Seek(long offset, SeekOrigin origin) {
			// Offsets are relative to the view, not to the inner stream: with Length 10, End and
			// -2 give Position 8. An origin outside the three cases leaves Position unchanged.
			switch (origin) {
				case SeekOrigin.Begin:
					Position = offset;
					break;
				case SeekOrigin.Current:
					Position += offset;
					break;
				case SeekOrigin.End:
					Position = Length + offset;
					break;
			}

			return Position;
		}

		public override void SetLength(long value) {
			// Throw a NotSupportedException because the implementation doesn’t support
			//     setting the value of the View.Length property.
			throw new System.NotSupportedException();
		}

		public override int Read(byte[] buffer, int offset, int count) {
			// Get the actual number of bytes to read from the
			//     ChunkedMemoryStream.
			long left = gcwjz - Position;
			// Limits the request to the bytes left in the view. Example: Length 10, Position 7 and
			// count 8 give readCount 3. When more than Int32.MaxValue bytes remain, the caller's
			// count is used as is.
			int readCount = left > Int32.MaxValue ? count : (int)System.Math.Min((int)left, count);
			int read = 0;

			// The inner read starts at quwzb + Position, and the inner cursor is put back
			// afterwards.
			RunAtViewPosition(() => read = hdnxb.Read(buffer, offset, readCount));

			// Advance the cursor by the number of bytes read.
			Position += read;
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count) {
			// Get the new position of the cursor.
			long newPosition = Position + count;

			// In czaco mode a write that would pass the end of the view throws before anything is
			// written. Example: count 10, Position 8 and 5 bytes give 13 > 10. In mhquu mode the
			// full write goes to the inner stream, but the cursor is clamped to gcwjz.
			CheckIndex(newPosition, () => new SINOPEX("Cannot write outside bounds of the view."));

			RunAtViewPosition(() => hdnxb.Write(buffer, offset, count));

			// Advance the cursor.
			Position = newPosition;
		}

		/// <summary>
		/// Reads the whole view into a new array of Length bytes, resetting the cursor to 0 first
		/// and leaving it at the end. If a Read returns 0 early, the rest of the array stays zero.
		/// </summary>
		public virtual byte[] fkkpf() {
			// Create the return value.
			byte[] returnValue = new byte[Length];
			(long bytesLeft, int startIndex, int read) = (Length, 0, NothingRead);

			Position = 0;

			// Read from this stream until
			// everything has been read.
			while (bytesLeft > 0 && read != 0) {
				// Same limit as in Read, with BufferSize taking the place of the caller's count.
				int readCount = bytesLeft > Int32.MaxValue ? BufferSize : (int)System.Math.Min((int)bytesLeft, BufferSize);
				read = Read(returnValue, startIndex, readCount);
				bytesLeft -= read;
				startIndex += read;
			}

			return returnValue;
		}

		/// <summary>
		/// Copies the whole view into the given stream from view position 0 in BufferSize pieces,
		/// leaving this view's cursor at the end.
		/// </summary>
		public virtual void fiffi(Stream stream) {
			// Check the arguments.
			if (stream == null)
				throw new System.ArgumentNullException("");

			// byte buffer
			byte[] buffer = new byte[BufferSize];
			(long bytesLeft, int read) = (Length, NothingRead);
			Position = 0;

			// Copy from this stream to the given one until
			// everything has been copied.
			while (bytesLeft > 0 && read != 0) {
				int readCount = bytesLeft > Int32.MaxValue ? BufferSize : (int)System.Math.Min((int)bytesLeft, BufferSize);
				read = Read(buffer, 0, readCount);
				bytesLeft -= read;
				// Writes exactly the bytes just read, so the last short piece is not padded.
				stream.Write(buffer, 0, read);
			}
		}

		/// <summary>
		/// Random access by view index without moving this view's Position. Example: quwzb 4 and
		/// index 2 read inner index 6; an index past xflve throws.
		/// </summary>
		public virtual byte ecwiz(long indexToRead) {
			bool isIndexOutOfRange = indexToRead < 0 || indexToRead > xflve;
			if (isIndexOutOfRange)
				throw new ArgumentOutOfRangeException(nameof(indexToRead));

			long index = quwzb + indexToRead;

			return hdnxb.ahyjd(index);
		}

		/// <summary>
		/// The finally block restores the inner position even when the action throws, so other code
		/// sharing hdnxb keeps its own cursor.
		/// </summary>
		private void RunAtViewPosition(System.Action action) {
			long initialPositionOfChunk = hdnxb.Position;
			try {
				hdnxb.Position = GetInnerPosition();
				action();
			} finally {
				hdnxb.Position = initialPositionOfChunk;
			}
		}

		private long GetInnerPosition() {
			return quwzb + Position;
		}

		/// <summary>
		/// The exception is built through the delegate only when the check fails. The upper bound
		/// is inclusive because position gcwjz is the end of the view.
		/// </summary>
		private void CheckIndex(long indexToCheck, System.Func<System.Exception> exceptionCreator) {
			if (gebxg == ozdjn.mhquu)
				return;

			if (indexToCheck < 0 || indexToCheck > gcwjz)
				throw exceptionCreator();
		}
	}

	// This object provides access to files and directories on the disk.
	//
	// By default, files are opened with Read sharing only.
	internal class rview : rilnk {
		/// <summary>
		/// Sharing applied to every file this object opens.
		/// </summary>
		private readonly System.IO.FileShare fileShare;
		/// <summary>
		/// Extra sharing added only for opens whose access matches the case in oypvy.
		/// </summary>
		private readonly System.IO.FileShare extraShare;

		public rview() : this(System.IO.FileShare.Read, System.IO.FileShare.None) {}

		/// <summary>
		/// Masking keeps only the Read, Write and Delete flags of each argument, so flags such as
		/// Inheritable never reach File.Open. When xevry.ubvfd is set, both are None whatever is
		/// passed.
		/// </summary>
		public rview(System.IO.FileShare share, System.IO.FileShare stream) {
			if (xevry.ubvfd) {
				fileShare = System.IO.FileShare.None;
				extraShare = System.IO.FileShare.None;
			}
			else {
				fileShare = share
					& (System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete);
				extraShare = stream
					& (System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete);
			}
		}

		public override nyrvn bsyfm(string path, string pattern) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			// A null or empty pattern lists every entry.
			if (pattern == null || pattern.Length == 0)
				pattern = "*";

			// GetDirectoryInfo turns bad path syntax into an ystob before the existence check.
			var rootInfo = GetDirectoryInfo(path);
			if (!rootInfo.Exists)
				throw bslro(itybv.ghixo);

			// Both dot entries are built from the root's own info, so ".." reports the root's
			// attributes and times, not its parent's.
			var dotInfo = CreateEntryInfo(rootInfo, ".");
			var dotdotInfo = CreateEntryInfo(rootInfo, "..");

			DirectoryEnumerator returnValue = null;
			try {
				// With xevry.feniu the names are read eagerly here. Otherwise they are listed
				// lazily, and later failures surface in dojpt, where they are translated. The
				// enumerator's first MoveNext runs inside this try in both cases.
				returnValue = xevry.feniu ? new DirectoryEnumerator(dotInfo, dotdotInfo, System.IO.Directory.GetFileSystemEntries(path, pattern))
					: new DirectoryEnumerator(dotInfo, dotdotInfo, System.IO.Directory.EnumerateFileSystemEntries(path, pattern));
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}

			return returnValue;
		}

		public override zezth oypvy(string path, gxxyw mode, srema access) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			// The mode and access are passed to tsnea before any disk access.
			tsnea(mode, access);

			try {
				srema desiredAccess = access;

				System.IO.FileShare effectiveSharing = fileShare;

				// When the masked access equals tqgar, sharing is widened by extraShare. In the
				// CreateNew, Create and usxuj modes the file is then opened with hqgyn access
				// instead, while the returned stream still records the caller's access.
				if ((access & srema.hqgyn) == srema.tqgar) {
					effectiveSharing |= extraShare;

					if ((System.IO.FileMode)mode == System.IO.FileMode.CreateNew ||
						(System.IO.FileMode)mode == System.IO.FileMode.Create ||
						mode == gxxyw.usxuj)
						desiredAccess = srema.hqgyn;
				}

				// mode and access are cast numerically, so their values must match FileMode and
				// FileAccess.
				return new DiskFileStream(System.IO.File.Open(
					path, (System.IO.FileMode)mode, (System.IO.FileAccess)desiredAccess, effectiveSharing),
					access);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		public override void evnzp(string path) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			// Both checks come before CreateDirectory because it would otherwise succeed on an
			// existing path and create missing parents. Only one new level can be made.
			if (System.IO.Directory.Exists(path))
				throw bslro(itybv.ngdbo);

			if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
				throw bslro(itybv.ghixo);

			try {
				System.IO.Directory.CreateDirectory(path);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		public override void mbigm(string path) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			try {
				// The delete is not recursive; a non-empty directory fails and is mapped by
				// TranslateException.
				System.IO.Directory.Delete(path);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		public override void nkpww(string path) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			// File.Delete does not report a missing file, so absence is checked first to raise
			// uionr.
			if (!GetFileInfo(path).Exists)
				throw bslro(itybv.uionr);

			try {
				System.IO.File.Delete(path);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		public override wtyes dmhdt(string path) {
			return buiap(path);
		}

		/// <summary>
		/// Static so the nested enumerator can look up names. A file is tried first and then a
		/// directory; null means neither exists.
		/// </summary>
		internal static wtyes buiap(string path) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			// GetFileInfo turns bad path syntax into an ystob, so only a well-formed path reaches
			// the existence checks.
			System.IO.FileSystemInfo fileInfo = GetFileInfo(path);
			if (!fileInfo.Exists) {
				fileInfo = GetDirectoryInfo(path);
				if (!fileInfo.Exists)
					return null;
			}

			// A null name makes CreateEntryInfo use the file system's own name for the item.
			return CreateEntryInfo(fileInfo, null);
		}

		private static wtyes CreateEntryInfo(System.IO.FileSystemInfo info, string name) {
			// The attributes are masked with a fixed bit set before the cast to squvx. The length
			// is null for directories, and a non-null name replaces info.Name.
			return new wtyes(
				info is System.IO.FileInfo ? Rebex.IO.ItemType.File : Rebex.IO.ItemType.Directory,
				(squvx)((int)info.Attributes & 1575),
				name ?? info.Name,
				info is System.IO.FileInfo ? ((System.IO.FileInfo)info).Length : default(long?),
				info.CreationTimeUtc,
				info.LastWriteTimeUtc,
				info.LastAccessTimeUtc);
		}

		public override void oirxd(string path, wtyes info) {
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			var fileInfo = GetFileInfo(path);
			// We don't support timestamps on directories, and thus we
			// don't complain if setting them in that case.
			if (!fileInfo.Exists) {
				var directoryInfo = GetDirectoryInfo(path);
				if (directoryInfo.Exists)
					return;
				throw bslro(itybv.ghixo);
			}

			// Each timestamp is written only when its flag is set in kcybh.
			if ((info.kcybh & (bcwyp.edaqp | bcwyp.jiuim | bcwyp.frzof)) != 0) {
				if ((info.kcybh & bcwyp.frzof) != 0)
					fileInfo.LastAccessTimeUtc = info.wxbok;

				if ((info.kcybh & bcwyp.jiuim) != 0)
					fileInfo.LastWriteTimeUtc = info.poixx;

				if ((info.kcybh & bcwyp.edaqp) != 0)
					fileInfo.CreationTimeUtc = info.mgzvq;
			}

			if ((info.kcybh & bcwyp.phaom) != 0) {
				try {
					// File.Open with only a mode asks for read and write access without sharing,
					// so this fails if the file cannot be opened that way.
					using (var stream = System.IO.File.Open(path, System.IO.FileMode.Open))
						stream.SetLength(info.knxea);
				} catch (SEXC ex) {
					throw TranslateException(ex);
				}
			}
		}

		public override void vpvez(string sourcePath, string targetPath) {
			if (sourcePath == null)
				throw new ArgumentNullException(nameof(sourcePath));

			if (targetPath == null)
				throw new ArgumentNullException(nameof(targetPath));

			try {
				// This check sits inside the try, so its NotSupportedException also goes through
				// TranslateException. File.Copy without an overwrite flag fails when the target
				// exists.
				if (System.IO.Directory.Exists(sourcePath))
					throw new SNSEX("COPY is not supported for directories.");

				System.IO.File.Copy(sourcePath, targetPath);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		public override void wothv(string sourcePath, string targetPath) {
			if (sourcePath == null)
				throw new ArgumentNullException(nameof(sourcePath));

			if (targetPath == null)
				throw new ArgumentNullException(nameof(targetPath));

			try {
				// Directory.Move moves files as well as directories, so this renames either.
				System.IO.Directory.Move(sourcePath, targetPath);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		public override skrwo nnbky() {
			var rooted = true;

			// Builds the path conventions from the platform's separator characters, marking paths
			// as rooted.
			return new skrwo(
				System.IO.Path.DirectorySeparatorChar,
				System.IO.Path.AltDirectorySeparatorChar,
				System.IO.Path.VolumeSeparatorChar,
				false,
				rooted,
				xevry.gbapa(),
				xevry.bnbvv);
		}

		//
		// Failing FileInfo creation results in invalid path.
		//
		private static System.IO.FileInfo GetFileInfo(string path) {
			try {
				// The FileInfo constructor only checks the path's form, so these catches map
				// syntax errors to pszzw; whether the file exists is checked by the callers.
				return new System.IO.FileInfo(path);
			} catch (System.NotSupportedException) {
				throw new ystob(itybv.pszzw);
			} catch (SAXC) {
				throw new ystob(itybv.pszzw);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		private static System.IO.DirectoryInfo GetDirectoryInfo(string path) {
			try {
				return new System.IO.DirectoryInfo(path);
			} catch (System.NotSupportedException) {
				throw new ystob(itybv.pszzw);
			} catch (SAXC) {
				throw new ystob(itybv.pszzw);
			} catch (SEXC ex) {
				throw TranslateException(ex);
			}
		}

		/// <summary>
		/// The ArgumentException branches throw instead of returning. Every caller writes throw
		/// TranslateException(...), so the result for the caller is the same.
		/// </summary>
		private static SEXC TranslateException(SEXC ex) {
			// wrong path syntax
			SAXC argEx = ex as SAXC;
			if (argEx != null) {
				// 'path'-relative exception
				if (argEx.ParamName == "path")
					throw bslro(itybv.pszzw);

				// a more general exception
				throw new ystob(itybv.wiljy, 0, "Invalid argument.", ex);
			}

			if (ex is System.IO.FileNotFoundException)
				return bslro(itybv.uionr);

			if (ex is System.IO.DirectoryNotFoundException)
				return bslro(itybv.ghixo);

			if (ex is System.IO.DriveNotFoundException)
				return bslro(itybv.pszzw);

			if (ex is System.IO.PathTooLongException)
				return bslro(itybv.pszzw);

			itybv ecode;
			string message;

			// On xevry.eqytu or xevry.ubvfd only the low 16 bits are kept; for example 0x12340020
			// becomes 0x0020.
			int error = uavzt.hvwdk(ex);
			if (xevry.eqytu || xevry.ubvfd) {
				error &= 65535;

				message = desmc.vqkiq(error, out ecode);
				// A default code means desmc.vqkiq found no mapping, so the checks further down
				// still run.
				if (ecode != default(itybv))
					return new ystob(ecode, error, message, ex);
			}
			else {
				// Each code below is matched exactly, and its meaning is the message it returns.
				if (error == -2147024891)
					return new ystob(itybv.xxwxu, error, "Access denied.", ex);

				// The same "not empty" meaning uses different numbers on different platforms, so
				// the check depends on the platform flags.
				if (xevry.ndjar || xevry.mizul)
				{
					if (error == 66)
						return new ystob(itybv.ptpfd, error, "Directory is not empty.", ex);
				}
				else if (xevry.bnbvv)
				{
					if (error == 39)
						return new ystob(itybv.ptpfd, error, "Directory is not empty.", ex);
				}
			}

			// Runs after the branches above, whichever of them was taken. The second code is
			// mapped only when the message starts with the given text, compared ordinally.
			if (xevry.feniu) {
				uint hr = (uint)error;
				if (hr == 2147942545u)
					return new ystob(itybv.ptpfd, error, "Directory is not empty.", ex);
				if (hr == 2148734496u
					&& ex.Message.StartsWith("Directory does not exist", System.StringComparison.Ordinal))
					return new ystob(itybv.pszzw, error, "Invalid path.", ex);
			}

			// Anything still unmapped becomes wiljy, keeping the numeric error and the original
			// exception.
			message = ex is System.IO.IOException ? "I/O error." : "Unspecified I/O error.";
			return new ystob(itybv.wiljy, error, message, ex);
		}

		// This object allows enumerating through the file system entries.
		private class DirectoryEnumerator : nyrvn, zalon {
			/// <summary>
			/// Read one name ahead so hasNext always says whether another name is waiting; null
			/// after nreja.
			/// </summary>
			private System.Collections.Generic.IEnumerator<string> entries;
			private wtyes dotEntry;
			private wtyes dotDotEntry;
			private bool hasNext;

			public DirectoryEnumerator(wtyes dot, wtyes dotDot, System.Collections.Generic.IEnumerable<string> names)
			{
				dotEntry = dot;
				dotDotEntry = dotDot;
				entries = names.GetEnumerator();
				// Reads ahead at construction. Because bsyfm builds the enumerator inside its try,
				// a failure on the first name is translated there.
				hasNext = entries.MoveNext();
			}

			/// <summary>
			/// Returns null once the names are used up; a null enumerator means nreja has already
			/// run.
			/// </summary>
			private string NextName() {
				if (entries == null)
					throw new System.ObjectDisposedException(GetType().FullName);
				if (hasNext) {
					string result = entries.Current;
					hasNext = entries.MoveNext();
					return result;
				}
				return null;
			}

			// Returns the next directory entry or Null when enumeration
			// is over.
			public wtyes dojpt() {
				// Return pending dot entries.
				wtyes info = dotEntry;
				if (info != null) {
					dotEntry = null;
					return info;
				}
				info = dotDotEntry;
				if (info != null) {
					dotDotEntry = null;
					return info;
				}

				// Retrieve the next entry from the enumerator.
				string entry = null;
				while (info == null) {
					try {
						entry = NextName();
					} catch (SEXC ex) {
						throw TranslateException(ex);
					}
					if (entry == null)
						return null;
					// Each name is looked up again on disk; an entry removed since listing yields
					// null and is skipped.
					info = buiap(entry);
				}

				return info;
			}

			/// <summary>
			/// Setting entry info has no effect on a directory listing.
			/// </summary>
			public void umlxi(wtyes element) {
			}

			// This method is called whenever the enumerator is supposed
			// to release connected resources.
			public void nreja(bool disposing) {
				// Clearing the field makes a second call do nothing and makes later NextName calls
				// throw ObjectDisposedException.
				if (entries != null) {
					entries.Dispose();
					entries = null;
				}
			}
		}

		private class DiskFileStream : simjn {
			/// <summary>
			/// Null once nreja has run, which CheckDisposed uses as the disposed flag.
			/// </summary>
			private System.IO.FileStream stream;

			public DiskFileStream(System.IO.FileStream fileStream, srema access) : base(access) {
				stream = fileStream;
			}

			public override void nreja(bool disposing) {
				if (stream != null) {
					// We need to FLUSH since files are commonly opened in write mode.
					// the CLR documentations notes that Close() implicitly issues
					// a flush in its implementation, but we shouldn't rely on it.
					try {
						// Flush(true) also flushes operating-system buffers to disk. The finally
						// block closes the stream even when the flush throws.
						stream.Flush(true);
					} finally {
						stream.Close();
						stream = null;
					}
				}
			}

			/// <summary>
			/// Checks the buffer arguments, then disposal, then calls hhham before reading.
			/// Failures of the read are wrapped by rilnk.rcahk with the zxhxy code.
			/// </summary>
			public override int vgiyn(byte[] buffer, int offset, int count) {
				xevry.ltuiw(buffer, offset, count);
				CheckDisposed();
				hhham();

				try {
					return stream.Read(buffer, offset, count);
				} catch (SEXC x) {
					throw rilnk.rcahk(itybv.zxhxy, x);
				}
			}

			/// <summary>
			/// Same order as vgiyn, with uxxcu before the write and actay as the error code.
			/// </summary>
			public override void dhxtn(byte[] buffer, int offset, int count) {
				xevry.ltuiw(buffer, offset, count);
				CheckDisposed();
				uxxcu();

				try {
					stream.Write(buffer, offset, count);
				} catch (SEXC x) {
					throw rilnk.rcahk(itybv.actay, x);
				}
			}

			/// <summary>
			/// The arguments come in origin-first order here, while FileStream.Seek takes the
			/// offset first.
			/// </summary>
			public override long udrwt(zlqyh origin, long offset) {
				CheckDisposed();

				try {
					return stream.Seek(offset, ToSeekOrigin(origin));
				} catch (SEXC x) {
					throw rilnk.rcahk(itybv.cywka, x);
				}
			}

			/// <summary>
			/// Only the length from the info is applied to an open file; timestamps are ignored,
			/// and failures go through TranslateException rather than rilnk.rcahk.
			/// </summary>
			public override void umlxi(wtyes info) {
				CheckDisposed();

				try {
					if ((info.kcybh & bcwyp.phaom) != 0)
						stream.SetLength(info.knxea);
				} catch (SEXC x) {
					throw TranslateException(x);
				}
			}

			private System.IO.SeekOrigin ToSeekOrigin(zlqyh origin) {
				// Maps each of the three zlqyh values to its SeekOrigin; any other value throws.
				switch (origin) {
					case zlqyh.gjbxa:
						return System.IO.SeekOrigin.Begin;

					case zlqyh.lrusq:
						return System.IO.SeekOrigin.Current;

					case zlqyh.cprkc:
						return System.IO.SeekOrigin.End;

					default:
						throw new SINOPEX(vsbil.yaxws("Unknown FileSeekOrigin: {0}", origin));
				}
			}

			private void CheckDisposed() {
				if (stream == null)
					throw new System.ObjectDisposedException(GetType().FullName);
			}

			public override void ymloi() {
				// Flushes through to disk like nreja but keeps the stream open.
				stream.Flush(true);
			}
		}
	}

	// This view is a stream that passes every operation
	// on to the functions of its mapping.
	internal class nxbxa : uklkd {

		/// <summary>
		/// The mapping is read on every call, so changing its delegates after construction changes
		/// this view's behaviour.
		/// </summary>
		private readonly tanfl lmnjo;

		public nxbxa(tanfl mapping) {
			lmnjo = mapping;
			// The field is set first, but a null mapping still throws before the object can be
			// used.
			if (mapping == null)
				throw new System.ArgumentNullException(nameof(mapping));
		}

		public override bool CanRead {
			get { return lmnjo.eaqcp(); }
		}

		public override bool CanSeek {
			get { return lmnjo.aksju(); }
		}

		public override bool CanWrite {
			get { return lmnjo.omtgj(); }
		}

		public override long Length {
			get { return lmnjo.andsd(); }
		}

		public override long Position {
			get { return lmnjo.ueewa(); }
			set { lmnjo.cjcju(value); }
		}

		public override void Flush() {
			lmnjo.htnyw();
		}

		public override long Seek(long offset, SeekOrigin origin) {
			return lmnjo.iejju(offset, origin);
		}

		public override void SetLength(long value) {
			lmnjo.kvofl(value);
		}

		public override int Read(byte[] buffer, int offset, int count) {
			return lmnjo.euzvi(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count) {
			lmnjo.vmsjp(buffer, offset, count);
		}

		/// <summary>
		/// Builds a mapping whose delegates all act on the given stream; method groups such as
		/// stream.Read are bound to that instance. The extender defaults to returning the mapping
		/// unchanged.
		/// </summary>
		public static nxbxa febpv(System.IO.Stream stream, System.Func<tanfl, tanfl> extender = null) {
			if (stream == null)
				throw new System.ArgumentNullException(nameof(stream));

			extender = extender ?? ((mapping) => mapping);

			var o = new tanfl {
				eaqcp = () => stream.CanRead,
				aksju = () => stream.CanSeek,
				omtgj = () => stream.CanWrite,
				lzlfp = () => stream.Close(),
				htnyw = () => stream.Flush(),
				andsd = () => stream.Length,
				ueewa = () => stream.Position,
				euzvi = stream.Read,
				iejju = stream.Seek,
				kvofl = stream.SetLength,
				cjcju = (number) => stream.Position = number,
				vmsjp = stream.Write,
			};

			// Whatever the extender returns is used; a null result makes the constructor throw
			// ArgumentNullException.
			o = extender(o);

			return new nxbxa(o);
		}

		protected override void fchyg() {
			// Only the close delegate is allowed to be null; every other member calls its delegate
			// directly, so each one must be set.
			if (lmnjo.lzlfp == null)
				return;

			lmnjo.lzlfp();
		}

		// This class provides a mapping between a stream
		// and the view. The mapping works on a per-object basis
		// but it allows the user to override certain behavior.
		public class tanfl {
			/// <summary>
			/// Each field backs one public property and holds one delegate that nxbxa calls for a
			/// stream member; none has a default.
			/// </summary>
			private System.Action flush;
			private System.Func<long, System.IO.SeekOrigin, long> seek;
			private System.Action<long> setLength;
			private System.Func<byte[], int, int, int> read;
			private System.Action<byte[], int, int> write;
			private System.Func<bool> canRead;
			private System.Func<bool> canWrite;
			private System.Func<bool> canSeek;
			private System.Func<long> length;
			private System.Func<long> getPosition;
			private System.Action close;
			private System.Action<long> setPosition;

			public System.Action htnyw {
				get { return flush; }
				set { flush = value; }
			}

			public System.Func<long, System.IO.SeekOrigin, long> iejju {
				get { return seek; }
				set { seek = value; }
			}

			public System.Action<long> kvofl {
				get { return setLength; }
				set { setLength = value; }
			}

			public System.Func<byte[], int, int, int> euzvi {
				get { return read; }
				set { read = value; }
			}

			public System.Action<byte[], int, int> vmsjp {
				get { return write; }
				set { write = value; }
			}

			public System.Func<bool> eaqcp {
				get { return canRead; }
				set { canRead = value; }
			}

			public System.Func<bool> omtgj {
				get { return canWrite; }
				set { canWrite = value; }
			}

			public System.Func<bool> aksju {
				get { return canSeek; }
				set { canSeek = value; }
			}

			public System.Func<long> andsd {
				get { return length; }
				set { length = value; }
			}

			public System.Func<long> ueewa {
				get { return getPosition; }
				set { getPosition = value; }
			}

			public System.Action lzlfp {
				get { return close; }
				set { close = value; }
			}

			public System.Action<long> cjcju {
				get { return setPosition; }
				set { setPosition = value; }
			}
		}
	}
}
