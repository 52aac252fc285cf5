/*
 * ClientHello extension helpers of the TLS 1.3 client: the legacy (TLS 1.2) hello merged into the
 * TLS 1.3 one when older versions are allowed, and the application protocol list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rebex.Net;

namespace galnovex
{
	internal static class emnqg
	{
		/// <summary>
		/// The merged hello's version field is the value ToProtocolVersion gives for TLS 1.2.
		/// Random and session id come from the legacy hello unless that field is empty, in which
		/// case the TLS 1.3 values are used; CompressionMethods and OriginalPreSharedKeyExtension always come from the TLS 1.3 hello.
		/// </summary>
		public static jklav MergeWith(this jklav tls13ClientHello, ClientHelloMessage tls12ClientHello)
		{
			if (tls13ClientHello == null)
			{
				throw new ArgumentNullException("tls13ClientHello");
			}
			if (tls12ClientHello == null)
			{
				throw new ArgumentNullException("tls12ClientHello");
			}
			twqcv<byte> left = eyczm.qvniw<byte>(tls12ClientHello.texae);
			twqcv<byte> random = left.uvgli ? tls13ClientHello.bdqis : tls12ClientHello.texae;
			left = eyczm.qvniw<byte>(tls12ClientHello.qifwj);
			twqcv<byte> sessionId = left.uvgli ? tls13ClientHello.nityq : tls12ClientHello.qifwj;
			twqcv<ushort> legacyCipherSuites = tls12ClientHello.wonuf();
			twqcv<ushort> cipherSuites = tls13ClientHello.vqkxd.izofp(legacyCipherSuites);
			ushort[] value = cipherSuites.bavyf();
			qiird[] legacyExtensions = sxmje.hlbyl(tls12ClientHello).ToArray<qiird>();
			// This must run before the extension loops. It may replace the signature-algorithm
			// extension inside tls13ClientHello, and the second loop then copies the updated
			// extension.
			emnqg.MergeSignatureAlgorithms(legacyExtensions, tls13ClientHello);
			zyngk extensions = zyngk.hmyer();
			// Legacy extensions go first, except those flagged upxkh, and every TLS 1.3 extension
			// follows them.
			foreach (qiird item in legacyExtensions)
			{
				if (!item.upxkh)
				{
					extensions.qeukc(item);
				}
			}
			foreach (qiird item2 in tls13ClientHello.zuafg)
			{
				extensions.qeukc(item2);
			}
			return new jklav(wiwjy.sdien, random, sessionId, value, tls13ClientHello.CompressionMethods, extensions, tls13ClientHello.OriginalPreSharedKeyExtension);
		}

		/// <summary>
		/// Current schemes keep their order and missing legacy ones are appended. For example,
		/// current [A, B] and legacy [B, C, D] give [A, B, C, D]. With no legacy extension of this
		/// type, or nothing missing, the hello is left untouched.
		/// </summary>
		private static void MergeSignatureAlgorithms(IEnumerable<qiird> legacyExtensions, jklav clientHello)
		{
			if (!legacyExtensions.Any<qiird>())
			{
				return;
			}
			rhmoy<qiird> existing = clientHello.FirstOccurrence(gnrok.qxqkn);
			tionk current = existing.Value().ecnzz<tionk>();
			// SingleOrDefault throws InvalidOperationException if the legacy list holds more than
			// one extension of this type.
			qiird legacy = legacyExtensions.SingleOrDefault(extension => extension.mgmcj == gnrok.qxqkn);
			if (legacy == null)
			{
				return;
			}
			// Except also removes repeats, so a scheme listed twice in the legacy extension is
			// appended only once.
			Rebex.Net.NamedGroup[] missing = legacy.ecnzz<tionk>().uduub.Except(current.uduub).ToArray<Rebex.Net.NamedGroup>();
			if (!missing.Any<Rebex.Net.NamedGroup>())
			{
				return;
			}
			tionk merged = new tionk(hhgja.zeujn<Rebex.Net.NamedGroup>(current.uduub, missing), zutnx.qdqfo);
			clientHello.ncjhb(merged);
		}

		public static jklav qbasi(this jklav tls13ClientHello, TlsParameters parameters)
		{
			if (tls13ClientHello == null)
			{
				throw new ArgumentNullException("tls13ClientHello");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			jklav result;
			// With no flag in common with TlsVersion.Any, the TLS 1.3 hello is returned as is.
			// Otherwise a legacy hello is built from the same parameters and merged in.
			if (!cfbvf.HasVersion(parameters, TlsVersion.Any))
			{
				result = tls13ClientHello;
			}
			else
			{
				ClientHelloMessage tls12ClientHello = Tls12ProtocolCore.njwav(parameters, true, null, null, false, false, null);
				result = tls13ClientHello.MergeWith(tls12ClientHello);
			}
			return result;
		}

		public static void whvrq(TlsParameters parameters, zyngk extensions)
		{
			emnqg.AddApplicationProtocols(parameters, extensions);
		}

		private static void AddApplicationProtocols(TlsParameters parameters, zyngk extensions)
		{
			string[] applicationLayerProtocols = parameters.GetApplicationLayerProtocols();
			// A null or empty protocol list adds no extension at all, rather than an empty one.
			if (applicationLayerProtocols == null || applicationLayerProtocols.Length == 0)
			{
				return;
			}
			// zutnx.qdqfo is the message type the fallback detectors treat as a ClientHello, the
			// context in which a protocol list is offered.
			uixvz value = new uixvz(applicationLayerProtocols, zutnx.qdqfo);
			extensions.qeukc(value);
		}

		public static ClientHelloMessage ParseClientHello(twqcv<byte> rawData)
		{
			// Empty input is rejected before any parsing. Otherwise the bytes go to ClientHelloMessage together
			// with the segment's yuhze value and its count Length.
			if (rawData.uvgli)
			{
				throw new ArgumentException("rawData");
			}
			return new ClientHelloMessage(rawData.bavyf(), rawData.yuhze, rawData.Length);
		}

		[twiit]
		private static twqcv<ushort> renegotiationInfoCipherSuites = new twqcv<ushort>(new ushort[]
		{
			255
		});
	}
}
