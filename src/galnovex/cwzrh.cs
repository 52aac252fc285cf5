using System;

namespace galnovex {
internal static class cwzrh {
	#region comment
	/// <summary>
	/// Writes information about ClientHello message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue xzmek(this jklav message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.mhdiz("legacy_version", ryxku.vvwyy(message.mzcge));
		builder.rjtid("random", message.bdqis, uphue.ccasy.kjngs);
		builder.rjtid("legacy_session_id", message.nityq, uphue.ccasy.kjngs);
		// Cipher suite values are cast to the standard enum only to get readable names; unknown
		// values still print through ryxku.
		builder.oqgyi<ushort>("cipher_suites", message.vqkxd, value => ryxku.drvnb((Rebex.Net.Tls13.StandardCipherSuite)value));
		builder.oqgyi<byte>("legacy_compression_methods", message.CompressionMethods, value => ryxku.trbsf((xtmad)value));
		// Each extension is written by ykznw into the same builder, so indentation nests under
		// "extensions".
		builder.dgwhi<qiird>("extensions", message.zuafg, extension => cwzrh.ykznw(extension, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about ServerHello message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue hzyvu(this npdwn message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.mhdiz("legacy_version", ryxku.vvwyy(message.oeund));
		builder.rjtid("random", message.lujtc, uphue.ccasy.kjngs);
		builder.rjtid("legacy_session_id_echo", message.SessionIDEcho, uphue.ccasy.kjngs);
		// ServerHello carries one chosen suite and compression method, so these are single fields
		// rather than lists.
		builder.mhdiz("cipher_suite", ryxku.drvnb((Rebex.Net.Tls13.StandardCipherSuite)message.ccnrd));
		builder.mhdiz("legacy_compression_method", ryxku.trbsf((xtmad)message.sbhfs));
		builder.dgwhi<qiird>("extensions", message.zuafg, extension => cwzrh.ykznw(extension, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about CertificateMessage message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue xrtpi(this jlsbz message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.rjtid("certificate_request_context", message.ivutj, uphue.ccasy.kjngs);
		// Entries are written by xqzrf, which opens and closes its own "CertificateEntry" block.
		builder.dgwhi<rnyyq>("certificate_list", message.easzp, entry => cwzrh.xqzrf(entry, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about CertificateEntry into the builder.
	/// </summary>
	/// <param name="entry">Entry to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue xqzrf(this rnyyq entry, uphue builder) {
		builder.jspzq("CertificateEntry");
		builder.mhdiz("certificate_type", ryxku.wyegl(entry.yrcdc));
		// Only the lengths of the key info and certificate data are written, not their bytes.
		builder.rjtid("ASN1_subjectPublicKeyInfo", entry.dczrz, uphue.ccasy.kjngs);
		builder.rjtid("cert_data", entry.fcyiz, uphue.ccasy.kjngs);
		builder.dgwhi<qiird>("extensions", entry.zuafg, extension => cwzrh.ykznw(extension, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about a message with extensions into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue wnsda(this nimti message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.dgwhi<qiird>("extensions", message.zuafg, extension => cwzrh.ykznw(extension, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about CertificateRequest message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue jilaj(this xnlnt message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.rjtid("certificate_request_context", message.eublr, uphue.ccasy.kjngs);
		builder.dgwhi<qiird>("extensions", message.zuafg, extension => cwzrh.ykznw(extension, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about CertificateVerify message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue pykcw(this wckqj message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.mhdiz("algorithm", ryxku.immcz(message.mmflm));
		builder.rjtid("signature", message.xsxtp, uphue.ccasy.kjngs);
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about Finished message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue vhjln(this abpwo message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.rjtid("verify_data", message.uwlxq, uphue.ccasy.kjngs);
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about KeyUpdate message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue yxvri(this mzzbc message, uphue builder) {
		builder.jspzq(message.pjhaq());
		builder.mhdiz("request_update", ryxku.vsfxr(message.qjtnm));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about NewSessionTicket message into the builder.
	/// </summary>
	/// <param name="message">Message to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue pnhnh(this fdfkn message, uphue builder) {
		builder.jspzq(message.pjhaq());
		// Lifetime and age-add are written as plain numbers, while nonce and ticket show only
		// their lengths.
		builder.mhdiz("ticket_lifetime", message.hevdw);
		builder.mhdiz("ticket_age_add", message.ucump);
		builder.rjtid("ticket_nonce", message.ycppf, uphue.ccasy.kjngs);
		builder.rjtid("ticket", message.atwhg, uphue.ccasy.kjngs);
		builder.dgwhi<qiird>("extensions", message.zuafg, extension => cwzrh.ykznw(extension, builder));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about TLS 1.3 extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue ykznw(this qiird extension, uphue builder) {
		try {
			// Key-share extensions share one type code, so the concrete class decides whether the
			// client, server or retry layout is used.
			switch (extension.mgmcj)
			{
			case gnrok.poyoi:
				if (extension is hotze)
					return cwzrh.seafp(extension.ecnzz<hotze>(), builder);
				if (extension is dnzun)
					return cwzrh.lpnoj(extension.ecnzz<dnzun>(), builder);
				if (extension is grxqn)
					return cwzrh.dzrox(extension.ecnzz<grxqn>(), builder);
				// A key-share extension of any other class falls through to the generic dump
				// below.
				break;
			case gnrok.sbkss:
				return cwzrh.bcqoq(extension.ecnzz<yzajj>(), builder);
			case gnrok.besde:
				return cwzrh.wjtdd(extension.ecnzz<bqfoe>(), builder);
			case gnrok.mvkvg:
				return cwzrh.tjqks(extension.ecnzz<swtir>(), builder);
			case gnrok.qxqkn:
				return cwzrh.mwivs(extension.ecnzz<tionk>(), builder);
			case gnrok.tbrvj:
				return cwzrh.timti(extension.ecnzz<najbd>(), builder);
			case gnrok.vnoen:
				return cwzrh.kzgxf(extension.ecnzz<prpsh>(), builder);
			case gnrok.ppsye:
				return cwzrh.qdzfd(extension.ecnzz<uixvz>(), builder); 
			}
		} catch (Exception ex) {
			// On a failure the exception text, a line break and a prefix are written, and then the
			// generic dump follows, so the output still names the extension.
			builder.vncaj(ex.ToString());
			builder.oiuhm();
			builder.vjtam("Failed to parse extension: ");
		}
		// Generic dump: the extension name with only its data length, and no indent before the
		// field.
		builder.pjajl(ryxku.jcvkm(extension.mgmcj));
		builder.yncpo("data", extension.tjcix().nenkz, uphue.ccasy.kjngs, false);
		return builder.zvjju();
	}
	#region comment
	/// <summary>
	/// Writes information about client key share extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue seafp(this hotze extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.poyoi));
		// Writes one indented "client_share" block for each offered share.
		using (ajaat<shhxp>.pqdbx enumerator = extension.uoyxw.bdawn()) {
			while (enumerator.MoveNext()) {
				shhxp share = enumerator.Current;
				builder.ilpao();
				builder.jspzq("client_share");
				builder.mhdiz("group", ryxku.waknj(share.wgfta));
				builder.rjtid("key_exchange", share.frkig, uphue.ccasy.kjngs);
				builder.tkinx();
			}
		}
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about server key share extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue lpnoj(this dnzun extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.poyoi));
		builder.ilpao();
		builder.jspzq("server_share");
		builder.mhdiz("group", ryxku.waknj(extension.pbspe.wgfta));
		builder.rjtid("key_exchange", extension.pbspe.frkig, uphue.ccasy.kjngs);
		builder.tkinx();
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about HelloRetryRequest key share extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue dzrox(this grxqn extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.poyoi));
		builder.mhdiz("group", ryxku.waknj(extension.cmxdc));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about pre-shared key extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue bcqoq(this yzajj extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.sbkss));
		// The selected identity and the offered list are each written only when present.
		if (extension.cjmls) {
			builder.mhdiz("selected_identity", extension.ydbmj);
		}
		if (extension.pjvpm) {
			builder.ilpao();
			builder.jspzq("OfferedPsks");
			// Only the number of identities and binders is written, not their contents.
			builder.mhdiz("identities", vsbil.yaxws("PskIdentity[{0}]", extension.cnjnf.ozjis.jusok));
			builder.mhdiz("binders", vsbil.yaxws("PskBinderEntry[{0}]", extension.cnjnf.mhcit.jusok));
			builder.tkinx();
		}
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about PSK key exchange modes extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue wjtdd(this bqfoe extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.besde));
		builder.dacqb<Rebex.Net.PskKeyExchangeMode>("ke_modes", extension.ozvso);
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about server name extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue tjqks(this swtir extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.mvkvg));
		builder.dacqb<cqquw>("host_names", extension.vxcpf);
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about supported groups extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue mwivs(this tionk extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.qxqkn));
		builder.oqgyi<Rebex.Net.NamedGroup>("named_groups", extension.uduub, group => ryxku.waknj(group));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about signature algorithms extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue timti(this najbd extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.tbrvj));
		builder.oqgyi<jhjqd>("signature_algorithms", extension.pgqmt, algorithm => ryxku.immcz(algorithm));
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about supported versions extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue kzgxf(this prpsh extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.vnoen));
		if (extension.fdkwh) {
			builder.oqgyi<wiwjy>("versions", extension.ProtocolVersions, version => ryxku.vvwyy(version));
		} else {
			// A missing list or selection is written as the null marker, so both fields always
			// appear.
			builder.mhdiz("versions", null);
		}
		if (extension.lttuv) {
			builder.mhdiz("selected_version", ryxku.vvwyy(extension.nunva));
		} else {
			builder.mhdiz("selected_version", null);
		}
		return builder.tkinx();
	}
	#region comment
	/// <summary>
	/// Writes information about application layer protocol negotiation extension into the builder.
	/// </summary>
	/// <param name="extension">Extension to write information from.</param>
	/// <param name="builder">Builder for writing information.</param>
	#endregion
	public static uphue qdzfd(this uixvz extension, uphue builder) {
		builder.jspzq(ryxku.jcvkm(gnrok.ppsye));
		if (extension.aeops) {
			builder.dacqb<string>("ProtocolNames", extension.wfigg);
		}
		if (extension.hmcff) {
			builder.mhdiz("SelectedProtocol", extension.jgvbm);
		}
		return builder.tkinx();
	}
}
}
