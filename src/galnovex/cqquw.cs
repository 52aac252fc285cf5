/*
 * Wraps a host name string with a zqqzj name type and a validity flag, and converts implicitly to
 * and from string; the constructor rejects null or empty names, so only the default instance is
 * invalid.
 */
using System;
namespace galnovex
{
	internal struct cqquw : IEquatable<cqquw>
	{
		private bool isValid;

		[twiit]
		private zqqzj nameType;

		private string name;

		public bool xomrq
		{
			get
			{
				return isValid;
			}
			private set
			{
				isValid = value;
			}
		}

		public string qxmwm
		{
			get
			{
				return name;
			}
			private set
			{
				name = value;
			}
		}

		public int eudrv => qxmwm.Length;

		public zqqzj oijwz => nameType;

		public cqquw(string hostName, zqqzj type)
		{
			this = default(cqquw);
			if (string.IsNullOrEmpty(hostName))
			{
				throw new ArgumentException("name");
			}
			nameType = type;
			qxmwm = hostName;
			xomrq = true;
		}

		/// <summary>
		/// Uses zqqzj.peshg as the name type when none is given.
		/// </summary>
		public cqquw(string hostName)
			: this(hostName, zqqzj.peshg)
		{
		}

		public static implicit operator string(cqquw serverName)
		{
			// Converting a default instance to string throws instead of yielding its null name.
			if (!serverName.xomrq)
			{
				throw new ArgumentException("serverName");
			}
			return serverName.qxmwm;
		}

		public static implicit operator cqquw(string serverName)
		{
			return new cqquw(serverName);
		}

		public bool Equals(cqquw other)
		{
			// Only the flag and the name are compared, so two values that differ only in oijwz are
			// equal, and the hash below matches that.
			if (xomrq == other.xomrq)
			{
				return string.Equals(qxmwm, other.qxmwm);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is cqquw)
			{
				return Equals((cqquw)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return xomrq.GetHashCode() * 397 ^ ((qxmwm != null) ? qxmwm.GetHashCode() : 0);
		}

		public override string ToString()
		{
			return qxmwm;
		}
	}
}
