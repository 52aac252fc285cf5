namespace galnovex
{
	/// <summary>
	/// dtrwl (0) is the default for an unset value. The other members are non-zero and not declared
	/// in value order.
	/// </summary>
	internal enum owfjk : ushort
	{
		dtrwl = 0,
		ouplb = 1025,
		jafmj = 1281,
		jrogc = 1537,
		icwqg = 1027,
		tdzke = 1283,
		nbmxr = 1539,
		qhqyw = 2055,
		vqejs = 2056,
		qddti = 513,
		qhxnc = 515,
		clqpj = 514,
	}
}
