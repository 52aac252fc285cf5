/*
 * Processes the EncryptedExtensions message on the client. vhkpc runs yelwm on the message and
 * then wgbcz with the ClientHello. It then checks any early-data extension against the ServerHello
 * and checks any application protocol chosen by the server against the client's offer. Last, it
 * picks the next state by whether the ServerHello carries a pre-shared key. The ClientHello comes
 * from kcaph and the ServerHello from uwtpb. The nested weexc calls pass both along, and only the
 * next state reaches the returned lygyn. The one change to shared state is writing the chosen
 * protocol into tlsConnectionInfo.
 */
using System;
using System.Linq;
using Rebex;
using galnovex;

namespace galnovex
{
	internal class ClientWaitForEncryptedExtensionsState : wvnxt
	{
		public ClientWaitForEncryptedExtensionsState(aegoi session, wvnxt previousState, dhicd handshakeData, fbflw tlsConnectionInfo) : base(session, handshakeData, previousState, zfcqq.btxld)
		{
			if (tlsConnectionInfo == null)
			{
				throw new ArgumentNullException("tlsConnectionInfo");
			}
			this.tlsConnectionInfo = tlsConnectionInfo;
		}

		protected override enxxq<lygyn> vhkpc(nimti message)
		{
			// The order is: yelwm, wgbcz(ClientHello, message), CheckPskEarlyData,
			// GetSelectedApplicationProtocol, GetNextState.
			return weexc.ynenz(
				weexc.ynenz(
					weexc.ounbe(
						weexc.ounbe(
							weexc.ounbe(
								weexc.ynenz(
									weexc.ynenz(
										yelwm(message),
										(ekxze r) => new jaglk<ekxze, jklav>(r, kcaph.Value())),
									(jaglk<ekxze, jklav> r) => new sodtd<jaglk<ekxze, jklav>, npdwn>(r, uwtpb.Value())),
								(sodtd<jaglk<ekxze, jklav>, npdwn> r) => wgbcz(r.oxuou.gopuo, message),
								(sodtd<jaglk<ekxze, jklav>, npdwn> r, njvcl checkedHello) => new adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>(r, checkedHello)),
							(adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl> r) => CheckPskEarlyData(message, r.zxnnk.qzygw),
							(adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl> r, njvcl checkedEarlyData) => new tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl>(r, checkedEarlyData)),
						(tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl> r) => GetSelectedApplicationProtocol(message, r.rbgbk.zxnnk.oxuou.gopuo),
						(tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl> r, njvcl checkedProtocol) => new qhbhj<tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl>, njvcl>(r, checkedProtocol)),
					(qhbhj<tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl>, njvcl> r) => new xeviv<qhbhj<tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl>, njvcl>, jsmof>(r, GetNextState(r.yghpr.rbgbk.zxnnk.qzygw))),
				(xeviv<qhbhj<tmhtv<adzjm<sodtd<jaglk<ekxze, jklav>, npdwn>, njvcl>, njvcl>, njvcl>, jsmof> r) => new lygyn(r.ujrvr));
		}

		private enxxq<njvcl> GetSelectedApplicationProtocol(nimti message, jklav clientHello)
		{
			// If the message has no valid gnrok.ppsye extension, the step succeeds and wrhjd is
			// left unchanged.
			if (!message.ValidOccurrence(gnrok.ppsye))
			{
				return njvcl.hxcng;
			}
			string selectedProtocol = message.FirstOccurrence(gnrok.ppsye).Value().ecnzz<uixvz>().jgvbm;
			// The chosen name must appear in the client's offered list. For example, if the offer
			// is {"h2","http/1.1"}, then "h2" is stored and "spdy/3" gives an error.
			if (!clientHello.FirstOccurrence(gnrok.ppsye).Value().ecnzz<uixvz>().wfigg.Contains(selectedProtocol))
			{
				return wahgh.hxvta("ClientWaitForEncryptedExtensionsState/getSelectedApplicationProtocol - Server selected application protocol not advertised by the client in the ALPN extension.");
			}
			// Written only after the check passes, so a rejected protocol never reaches the
			// connection info.
			tlsConnectionInfo.wrhjd = selectedProtocol;
			return njvcl.hxcng;
		}

		private static enxxq<njvcl> CheckPskEarlyData(nimti message, npdwn serverHello)
		{
			// Without a valid gnrok.ilytr extension there is nothing to check.
			if (!message.ValidOccurrence(gnrok.ilytr))
			{
				return njvcl.hxcng;
			}
			if (!serverHello.HasPreSharedKey)
			{
				return wahgh.hxvta("ClientWaitForEncryptedExtensionsState/checkPskEarlyData - Server sends EarlyDataIndication extension, but ServerHello does not contain PresharedKeyExtension.");
			}
			// Early data is accepted only with selected identity 0. For example, ydbmj = 1
			// together with the extension gives an error.
			if (serverHello.FirstOccurrence(gnrok.sbkss).Value().ecnzz<yzajj>().ydbmj != 0)
			{
				return wahgh.hxvta("ClientWaitForEncryptedExtensionsState/checkPskEarlyData - ServerHello PresharedKeyExtension.SelectedIdentity is not 0, but server sends early_data extension.");
			}
			return njvcl.hxcng;
		}

		private jsmof GetNextState(npdwn serverHello)
		{
			// State (zfcqq)4 is chosen when the ServerHello has a pre-shared key, and (zfcqq)5
			// otherwise.
			return tfcpe.wnibj(this, UsesPresharedKey(serverHello) ? ((zfcqq)4) : ((zfcqq)5), ikfau);
		}

		private static bool UsesPresharedKey(npdwn serverHello)
		{
			return serverHello.HasPreSharedKey;
		}

		private readonly fbflw tlsConnectionInfo;

		private const string SelectedIdentityNotZeroMessage = "ServerHello PresharedKeyExtension.SelectedIdentity is not 0, but server sends early_data extension.";

		private const string MissingPresharedKeyMessage = "Server sends EarlyDataIndication extension, but ServerHello does not contain PresharedKeyExtension.";

		private const string UnadvertisedProtocolMessage = "Server selected application protocol not advertised by the client in the ALPN extension.";
	}
}
