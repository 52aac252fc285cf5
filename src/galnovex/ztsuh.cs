using System;
using Rebex.Net.Tls13.AlertProtocol;

namespace galnovex
{
	/// <summary>
	/// A TLS alert: its level and its description.
	/// </summary>
	internal sealed class ztsuh
	{
		private readonly nalwt m_level;
		private readonly AlertDescription m_description;

		public ztsuh(nalwt level, AlertDescription description)
		{
			m_level = level;
			m_description = description;
		}

		/// <summary>The alert level.</summary>
		public nalwt cfeiv
		{
			get { return m_level; }
		}

		/// <summary>The alert description.</summary>
		public AlertDescription ejfux
		{
			get { return m_description; }
		}

		/// <summary>A text that names the alert and its level.</summary>
		public string dskxd()
		{
			return string.Format("Alert:{0} (Level:{1}).", m_description, m_level);
		}

		public override string ToString()
		{
			return dskxd();
		}
	}
}
