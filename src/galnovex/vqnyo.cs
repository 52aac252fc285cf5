/*
 * Holds mutable settings as plain property-backed fields: early-data limits, cipher lists, a
 * session ticket, a server name and initial data. It also forwards three queries to one owned
 * yymrw instance. The nugpi property throws on both get and set.
 */
using System;
using Rebex;

namespace galnovex {
internal class vqnyo : fbflw {
	public const string jwfkm = "PskSessionTickets are disabled.";
	/// <summary>
	/// Created once in the constructor and never replaced; ulmjq, bcdwl and pcgge all read from
	/// this instance.
	/// </summary>
	private readonly yymrw pskSupport;
	private int earlyDataLimit;
	private System.Nullable<int> optionalLimit;
	private rhmoy<rdywt> cipherSuites;
	private rhmoy<Rebex.Net.TlsCipher> earlyDataCiphers;
	private zqoqt sessionTicket;
	private string serverName;
	private twqcv<byte> initialData;
	public vqnyo() {
		pskSupport = new yymrw();
		// Setters check nothing, so these values are only the starting defaults and callers may
		// later store null here.
		hkphi = rhmoy<rdywt>.tlfzp;
		ynnit = rhmoy<Rebex.Net.TlsCipher>.tlfzp;
		wrhjd = string.Empty;
		// The limit starts at -1 rather than zero, and obdcl starts with no value.
		jmvbh = -1;
		obdcl = default(System.Nullable<int>);
	}
	public int jmvbh
	{
		get {
			return this.earlyDataLimit;
		}
		set {
			this.earlyDataLimit = value;
		}
	}
	public System.Nullable<int> obdcl {
		get {
			return this.optionalLimit;
		}
		set {
			this.optionalLimit = value;
		}
	}
	public rhmoy<rdywt> hkphi {
		get {
			return this.cipherSuites;
		}
		set {
			this.cipherSuites = value;
		}
	}
	public rhmoy<Rebex.Net.TlsCipher> ynnit {
		get {
			return this.earlyDataCiphers;
		}
		set {
			this.earlyDataCiphers = value;
		}
	}
	#region comment
	/// <summary>
	/// Not available; accessing it always throws.
	/// </summary>
	/// <exception cref="InvalidOperationException">PskSessionTickets are disabled.</exception>
	#endregion
	public ziuqi<zqoqt> nugpi
	{
		get { throw new System.InvalidOperationException(vqnyo.jwfkm); }
		set { throw new System.InvalidOperationException(vqnyo.jwfkm); }
	}
	public zqoqt oubef {
		get {
			return this.sessionTicket;
		}
		set {
			this.sessionTicket = value;
		}
	}
	public bool ulmjq {
		get {
			return this.pskSupport.ybhbw;
		}
	}
	public string wrhjd {
		get {
			return this.serverName;
		}
		set {
			this.serverName = value;
		}
	}
	public twqcv<byte> olkfy {
		get {
			return this.initialData;
		}
		set {
			this.initialData = value;
		}
	}
	/// <summary>
	/// Returns yymrw.xwqpj's result directly; this class keeps no state of its own for it.
	/// </summary>
	public bool bcdwl() {
		return this.pskSupport.xwqpj();
	}
	public bool pcgge() {
		return this.pskSupport.cdccz();
	}
}
}
