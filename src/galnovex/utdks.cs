using System;
using System.Threading.Tasks;

namespace galnovex {
	/// <summary>
	/// Holds live data as the window [offset, offset + iiyib) of a single array; free space is what
	/// follows that window up to yflaj.
	/// </summary>
	internal class utdks<T> : IDisposable {
		private T[] array; // null after disposal

		private int offset; // data offset in the buffer
		public int iiyib { get; private set; } // length of data in the buffer
		public int yflaj { get { return this.array.Length; } } // buffer size

		public utdks(int bufferSize) {
			this.array = qbjsu<T>.lsrtl.drslp(bufferSize);
		}

		public void Commit(int byteCount) {
			if (byteCount <= 0) return;
			// Only the space after the current data window may be committed; with offset 2, iiyib
			// 3 and length 8, at most 3 more items fit.
			if (byteCount > (this.array.Length - this.iiyib - this.offset)) throw new ArgumentOutOfRangeException();
			this.iiyib += byteCount;
		}

		public void Clear() {
			this.iiyib = 0;
		}

		public void ynbca(int byteCount) {
			// No bounds check here, so a caller must never consume more than iiyib or the window
			// runs past the data.
			this.offset += byteCount;
			this.iiyib -= byteCount;
		}

		public void Dispose() {
			// The exchange makes only the first of several concurrent Dispose calls hand the array
			// back.
			var box = System.Threading.Interlocked.Exchange(ref this.array, null);
			if (box != null) {
				qbjsu<T>.lsrtl.ktqav(box, false);
			}
		}

		/// <summary>
		/// After this the buffer owns no array, so any later use of it, Dispose included, finds
		/// nothing to release.
		/// </summary>
		public lrkik<ArraySegment<T>> Detach() {
			var box = System.Threading.Interlocked.Exchange(ref this.array, null);
			if (box == null) throw new ObjectDisposedException("array");
			return jlwsz.zkrbj(box, this.offset, this.iiyib, qbjsu<T>.lsrtl);
		}

		public void EnsureCapacity(int capacity) {
			if (capacity <= this.yflaj) return;
			// need to make the buffer larger
			var box = qbjsu<T>.lsrtl.drslp(capacity);
			// Only the live window is copied, to index 0 of the new array, so offset resets to 0
			// below.
			Array.Copy(this.array, this.offset, box, 0, this.iiyib);
			qbjsu<T>.lsrtl.ktqav(this.array, false);
			this.offset = 0;
			this.array = box;
		}

		public ArraySegment<T> GetData() {
			return new ArraySegment<T>(this.array, this.offset, this.iiyib);
		}

		public ArraySegment<T> kyppx(int length) {
			if (length > this.iiyib) throw new ArgumentOutOfRangeException("length", "Not enough items in the buffer");

			return new ArraySegment<T>(this.array, this.offset, length);
		}

		public twqcv<T> yypsk(int length) {
			if (length > this.iiyib) throw new ArgumentOutOfRangeException("length", "Not enough items in the buffer");

			return new twqcv<T>(this.array, this.offset, length);
		}

		public ArraySegment<T> GetFreeSpace() {
			// Data is shifted to the start first so all slack sits at the end; with offset 4,
			// iiyib 2 and length 10, the free segment becomes index 2 with length 8.
			this.Compact();

			var box = this.offset + this.iiyib;
			return new ArraySegment<T>(this.array, box, this.array.Length - box);
		}

		public int wyitq(ejvgi<T> consumer) {
			var box = this.GetData();
			var result = consumer(box);
			this.ynbca(result);
			return result;
		}

		public async Task<int> ConsumeWithAsync(rhwip<T> consumer) {
			var box = this.GetData();
			var result = await consumer(box).ConfigureAwait(false);
			this.ynbca(result);
			return result;
		}

		public int FillWith(goaez<T> producer) {
			var box = this.GetFreeSpace();
			var result = producer(box);
			this.Commit(result);
			return result;
		}

		public async Task<int> hgegb(rflic<T> producer) {
			var box = this.GetFreeSpace();
			var result = await producer(box).ConfigureAwait(false);
			this.Commit(result);
			return result;
		}

		private void Compact() {
			if (this.offset > 0) {
				// Source and destination overlap, which Array.Copy handles as if through a
				// temporary copy.
				if (this.iiyib > 0) Array.Copy(this.array, this.offset, this.array, 0, this.iiyib);
				this.offset = 0;
			}
		}
	}
}
