/*
 * Stores bytes in a fixed array used as a ring: head marks the oldest byte, size counts stored
 * bytes, and the write position is (head + size) modulo capacity. Enqueue, Dequeue and DequeueByte
 * share one lock, so threads adding and removing bytes see a consistent head and size. Clear and
 * the size-based properties read or write these fields without taking the lock.
 */
namespace galnovex
{
	using System;

	/// <summary>
	/// Fixed-capacity circular FIFO byte buffer.
	/// </summary>
	/// <remarks>
	/// Buffer capacity is set in the constructor and never grows.
	/// Enqueue operation throws an exception when there is not enough space.
	/// Enqueue and dequeue operations are synchronized.
	/// </remarks>
	internal class ByteQueue
	{
		private readonly object syncRoot;
		private readonly byte[] buffer;
		private readonly int capacity;
		private int head;
		private int size;

		#region Constructor

		/// <summary>
		/// Constructs a new queue with given capacity.
		/// </summary>
		public ByteQueue(int capacity)
		{
			buffer = new byte[capacity];
			this.capacity = capacity;
			syncRoot = new object();
		}

		#endregion

		/// <summary>
		/// Removes all data from this instance.
		/// </summary>
		/// <remarks>
		/// <p>This method preserves the allocated buffer. It merely sets queue size to zero.</p>
		/// </remarks>
		public void Clear()
		{
			// Resetting head as well as size makes the next Enqueue write from index 0; the old
			// bytes stay in the array but can no longer be reached.
			head = size = 0;
		}

		/// <summary>Gets the total capacity of this instance.</summary>
		public int Capacity => capacity;


		/// <summary>Gets the amount of free space in the queue.</summary>
		public int FreeSpace => capacity - size;

		/// <summary>Gets the size of data currently in the queue.</summary>
		public int Count => size;


		/// <summary>
		/// Removes and returns up to `count' bytes from the queue.
		/// </summary>
		/// <param name="destination">An array that receives the data.</param>
		/// <param name="offset">Index where copy will start.</param>
		/// <param name="count">Maximum number of bytes to dequeue.</param>
		/// <returns>Number of bytes actually removed from the queue. Max value of <paramref name="count" /> or the size of available data in the buffer.</returns>
		public int Dequeue(byte[] destination, int offset, int count)
		{
			xevry.ltuiw(destination, offset, count);
			if (count == 0)
				return 0;

			lock (syncRoot)
			{
				int d = count = Math.Min(count, size);

				while (count > 0)
				{
					// Copies only up to the end of the array, so wrapped data takes two passes.
					// Example: capacity 8, head 6, size 4, count 10 gives d = 4; the first pass
					// copies indexes 6 and 7 and head wraps to 0, the second copies 0 and 1.
					int e = Math.Min(count, capacity - head);
					byte[] a = buffer;
					Array.Copy(a, head, destination, offset, e);
					offset += e;
					count -= e;
					head = (head + e) % capacity;
					size -= e;
				}

				return d;
			}
		}

		/// <summary>
		/// Enqueues given data in this instance.
		/// </summary>
		/// <param name="source">An array containing the data to be queued.</param>
		/// <param name="offset">Index of the first byte to enqueue.</param>
		/// <param name="count">Number of bytes to enqueue.</param>
		public void Enqueue(byte[] source, int offset, int count)
		{
			xevry.ltuiw(source, offset, count);
			if (count == 0)
				return;

			lock (syncRoot)
			{
				// Checked before any copy, so a rejected Enqueue leaves the queue unchanged and a
				// partial write never happens.
				if (count > FreeSpace)
					throw new InvalidOperationException("Not enough space in the buffer.");

				// buffer.Length equals capacity. Example: capacity 8, head 5, size 2 starts
				// writing at 7, so four bytes fill index 7, wrap, then fill 0 to 2.
				int d = (head + size) % buffer.Length;
				while (count > 0)
				{
					int a = Math.Min(count, capacity - d);
					byte[] b = buffer;
					Array.Copy(source, offset, b, d, a);

					offset += a;
					count -= a;
					d = (d + a) % capacity;
					size += a;
				}
			}
		}

		/// <summary>
		/// Removes the first byte of this instance.
		/// </summary>
		/// <returns>The first byte of this instance if successful or -1 if the queue is empty.</returns>
		public int DequeueByte()
		{
			lock (syncRoot)
			{
				// Returning int lets -1 mean empty, distinct from every byte value 0 to 255.
				if (size == 0)
					return -1;

				byte b = buffer[head];
				head = (head + 1) % capacity;
				size--;
				return b;
			}
		}
	}
}
