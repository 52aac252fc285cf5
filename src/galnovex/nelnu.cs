/*
 * Carries the choice of certificate for one requested server name: the name, a names collection,
 * an option flag, a default chain, a selected chain and a text value. The constructors set the
 * name, names, flag and default chain once. The default chain can be replaced later only through
 * njkbj. The selected chain and text are set publicly, so a selector such as vyhnq fills the
 * selected chain.
 */
using Rebex;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class nelnu
	{
		[twiit]
		private ajaat<string> values;

		private string name;

		private bool flag;

		private twqcv<CertificateChain> defaultChain;

		private twqcv<CertificateChain> selectedChain;

		private string text;

		public ajaat<string> dwkwj
		{
			get
			{
				return values;
			}
		}

		public string xmejs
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

		public bool qgvee
		{
			get
			{
				return flag;
			}
			private set
			{
				flag = value;
			}
		}

		public twqcv<CertificateChain> wpmhi
		{
			get
			{
				return defaultChain;
			}
			private set
			{
				defaultChain = value;
			}
		}

		/// <summary>
		/// Stays unset until something assigns it, and is separate from wpmhi.
		/// </summary>
		public twqcv<CertificateChain> hgcdn
		{
			get
			{
				return selectedChain;
			}
			set
			{
				selectedChain = value;
			}
		}

		public string sedhr
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		/// <summary>
		/// Uses twqcv&lt;CertificateChain&gt;.nmkwy as the default chain.
		/// </summary>
		public nelnu(string serverName, ajaat<string> names, bool option)
			: this(serverName, names, twqcv<CertificateChain>.nmkwy, option)
		{
		}

		public nelnu(string serverName, ajaat<string> names, twqcv<CertificateChain> chain, bool option)
		{
			xmejs = serverName;
			values = names;
			qgvee = option;
			wpmhi = chain;
		}

		public void njkbj(twqcv<CertificateChain> chain)
		{
			wpmhi = chain;
		}
	}
}
