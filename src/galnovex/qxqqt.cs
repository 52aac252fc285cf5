/*
 * Base of the value nodes kept as the contents of one primitive element. zovkl is the element's
 * universal type, given when the value is built or recorded by mukxj when it is read; a value has
 * no children, and vgotl gives the number of contents bytes that bbgut writes.
 */
namespace galnovex
{
	internal abstract class qxqqt : owhmv
	{
		private impwc type;

		protected qxqqt(impwc type)
		{
			this.type = type;
		}

		/// <summary>
		/// Gets the universal type of the element.
		/// </summary>
		public impwc zovkl
		{
			get { return type; }
		}

		public virtual void mukxj(impwc p0, bool p1, int p2)
		{
			type = p0;
		}

		public virtual owhmv tbfyx(impwc p0, bool p1, int p2)
		{
			return null;
		}

		public abstract void izzcn(byte[] p0, int p1, int p2);

		public abstract void bcyuv();

		public abstract int vgotl { get; }

		public abstract void bbgut(gqxtn p0);
	}
}
