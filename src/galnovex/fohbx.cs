/*
 * File-system contract in which most operations come in pairs, one taking a zpfbe node and the
 * other a yocrm path. The operations return nodes, read and write NodeContent, return long values,
 * and get or set NodeAttributes and NodeTimeInfo.
 */
using System;
using System.Collections.Generic;
using Rebex.IO.FileSystem;

namespace galnovex
{
	internal interface fohbx : ysoxl, joosb, IDisposable, wgskc
	{
		string lcsui { get; }

		prusb keruz { get; }

		object rkviv { get; set; }

		zpfbe jhdhz(zpfbe node, zpfbe target);

		zpfbe hodte(yocrm path, zpfbe target);

		zpfbe xylau(zpfbe node, string name);

		zpfbe ckxoy(yocrm path, string name);

		zpfbe mqnbc(zpfbe node, zpfbe target);

		zpfbe dlacd(zpfbe node, yocrm path);

		zpfbe mpgtz(yocrm path, zpfbe target);

		zpfbe fcuma(zpfbe node, zpfbe target);

		zpfbe cpkvh(yocrm path, yocrm targetPath);

		zpfbe zgiok(yocrm path, zpfbe target);

		zpfbe olmvy(zpfbe node, yocrm path);

		zpfbe irvlf(zpfbe node);

		zpfbe srfns(yocrm path);

		/// <summary>
		/// Content reads take NodeContentParameters. The two following methods take a NodeContent
		/// and return a zpfbe.
		/// </summary>
		NodeContent manmp(yocrm path, NodeContentParameters parameters);

		NodeContent smzdj(zpfbe node, NodeContentParameters parameters);

		zpfbe tjkvw(yocrm path, NodeContent content);

		zpfbe eyfhq(zpfbe node, NodeContent content);

		zpfbe ahrxk(zpfbe node, NodeAttributes attributes);

		zpfbe lauyh(yocrm path, NodeAttributes attributes);

		/// <summary>
		/// The long-returning pair, followed by attribute and time getters and setters, again in
		/// node and path forms.
		/// </summary>
		long chrxi(zpfbe node);

		long mwxmz(yocrm path);

		NodeAttributes spuet(zpfbe node);

		NodeAttributes gekyx(yocrm path);

		NodeTimeInfo ugtso(zpfbe node);

		NodeTimeInfo runso(yocrm path);

		zpfbe ixnfd(zpfbe node, NodeTimeInfo timeInfo);

		zpfbe tshdf(yocrm path, NodeTimeInfo timeInfo);

		/// <summary>
		/// Returns TNode items for a node or a path. The NodeType filter defaults to All, and TNode
		/// must be a reference type that implements zpfbe.
		/// </summary>
		IEnumerable<TNode> vcoip<TNode>(zpfbe node, NodeType type = NodeType.All) where TNode : class, zpfbe;

		IEnumerable<TNode> bmisk<TNode>(yocrm path, NodeType type = NodeType.All) where TNode : class, zpfbe;

		/// <summary>
		/// Returns the yocrm path that corresponds to a node.
		/// </summary>
		yocrm iodcj(zpfbe node);
	}
}
