/*
 * What a TLS data flow channel is built from: its id, the log, the choice of the operation slot
 * for each kind of operation, the handler of a failed handshake and the channel settings.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal class kgmmw
	{
		private readonly int id;
		private readonly Func<ewqgn, evwxl> slotSelector;
		private readonly Func<wahgh, evwxl, Task> errorHandler;
		private readonly wjzls settings;
		private readonly lmfev log;

		/// <summary>
		/// The start callback is checked like the others, but the channel reads nothing from it.
		/// </summary>
		public kgmmw(int id, Func<Task> start, Func<ewqgn, evwxl> slotSelector, Func<wahgh, evwxl, Task> errorHandler, wjzls settings, lmfev log)
		{
			if (start == null)
			{
				throw new ArgumentNullException("start");
			}
			if (slotSelector == null)
			{
				throw new ArgumentNullException("slotSelector");
			}
			if (errorHandler == null)
			{
				throw new ArgumentNullException("errorHandler");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (log == null)
			{
				throw new ArgumentNullException("log");
			}
			this.id = id;
			this.slotSelector = slotSelector;
			this.errorHandler = errorHandler;
			this.settings = settings;
			this.log = log;
		}

		/// <summary>
		/// The channel id.
		/// </summary>
		public int tobzb
		{
			get { return id; }
		}

		/// <summary>
		/// The log of the channel.
		/// </summary>
		public lmfev ntddr
		{
			get { return log; }
		}

		/// <summary>
		/// Gives the operation slot for an operation.
		/// </summary>
		public Func<ewqgn, evwxl> nojah
		{
			get { return slotSelector; }
		}

		/// <summary>
		/// Called with the error of a failed handshake.
		/// </summary>
		public Func<wahgh, evwxl, Task> pytdr
		{
			get { return errorHandler; }
		}

		/// <summary>
		/// The channel settings.
		/// </summary>
		public wjzls qzrzc
		{
			get { return settings; }
		}
	}
}
