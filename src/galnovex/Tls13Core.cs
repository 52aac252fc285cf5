/*
 * Wraps a plain socket and moves its traffic onto a TLS 1.3 channel once negotiation runs. Before
 * that, and after the channel is dropped, sends go to innerSocket and receives and polls go to
 * socket. The blocking members wait on the async cores through chceu.ionzo, and most of them turn
 * Tls13Exception into TlsException and ObjectDisposedException into OperationCanceledException.
 * NegotiateCoreAsync builds settings with CreateHandshakeSettings and then sets activeChannel,
 * secureChannel, dataMonitor and sessionState together; if the peer has no TLS 1.3, it hands off
 * to the owning TlsSocket's FallBackAsync. PollSecured and ReceiveSlowAsync share the outstanding
 * poll task in pendingPoll. Parameters cannot be replaced while the socket is using them.
 */
namespace galnovex {
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using Rebex.Security.Certificates;
using System.Linq;
using Rebex.TinyWebServer;
using Rebex.Security.Cryptography;
using static System.Math;
using static System.Char;
using static System.Array;
using static System.Globalization.CultureInfo;
internal class Tls13Core : equaz, nrtyp, ouswc, System.IDisposable, kxhcr, kgcaa, aqdlw, pksan, dycni {
/// <summary>
/// Same value as the 60000 ms third limit the constructor passes to jwpex.
/// </summary>
public const int suitz = 60000;
/// <summary>
/// A channel poll result with this value means data is ready, and PollSecured returns true right
/// away.
/// </summary>
private const int PollDataAvailable = -255;
private const string NotSupportedByThisSocket = "This functionality is not supported by this socket type.";
private const string RenegotiationNotSupported = "Renegotiation is not supported by the TLS 1.3 protocol.";
private readonly nvtqt channelOptions;
private readonly lmfev logger;
private readonly kgcaa innerSocket;
private readonly yymrw securedFlag;
private readonly yymrw endOfStream;
private readonly Rebex.Net.TlsSocket tlsSocket;
/// <summary>
/// True only when the constructor created tlsSocket itself. Close and DisposeAsync close tlsSocket
/// only in that case, and fallback is attempted only when it is false.
/// </summary>
private readonly bool ownsTlsSocket;
private readonly Rebex.Net.ISocket socket;
private readonly dnzlw dataMonitor;
/// <summary>
/// Poll task shared by PollSecured and ReceiveSlowAsync; null means none is outstanding. A poll
/// that times out stays here, so the next Poll or receive takes it up instead of starting a second
/// one.
/// </summary>
private System.Threading.Tasks.Task<int> pendingPoll;
private Rebex.Net.TlsParameters parameters;
private readonly jwpex timeouts;
/// <summary>
/// Cleared by ResetChannel on close, on fszuu and on end of stream. All routing checks read this
/// field, so an empty value sends I/O back to the raw sockets.
/// </summary>
private rhmoy<eawvv> activeChannel;
/// <summary>
/// Unlike activeChannel, this stays set after ResetChannel. Close and DisposeAsync use it to decide
/// whether to dispose the channel or close the socket directly.
/// </summary>
private rhmoy<eawvv> secureChannel;
private cqquw targetHost;
private readonly yymrw receiveShutdown;
/// <summary>
/// Replaced with a fresh vqnyo by each CreateHandshakeSettings call and filled in during the
/// handshake. The session, cipher, certificate and name properties all read through its ulmjq.
/// </summary>
private rhmoy<fbflw> sessionState;
private readonly Rebex.Net.ISocketExt socketExt;
private Rebex.ILogWriter logWriter;
public Tls13Core(TlsFallbackContext p0, lmfev p1) {
innerSocket = p0.LowerLayerChannel;
socket = p0.Socket;
channelOptions = p0.EntryNodesFactory;
// The first two limits are unbounded, and the third is 60000 ms.
timeouts = new jwpex(System.TimeSpan.MaxValue, System.TimeSpan.MaxValue, System.TimeSpan.FromMilliseconds(60000));
dataMonitor = dnzlw.ftgxo(innerSocket);
sessionState = rhmoy<fbflw>.tlfzp;
// A supplied OldTlsSocket is reused and not owned; otherwise a new TlsSocket is created and owned.
tlsSocket = p0.OldTlsSocket ?? new Rebex.Net.TlsSocket();
ownsTlsSocket = p0.OldTlsSocket == null;
activeChannel = secureChannel = rhmoy<eawvv>.tlfzp;
// Assigned through the ogazm setter. Because parameters is still null here, the setter cannot
// throw, and it clones the value when that instance is already in use.
ogazm = tlsSocket.Parameters;
socketExt = socket as Rebex.Net.ISocketExt;
securedFlag = new yymrw();
// The first PollSecured call consumes this shared task before starting any poll on the channel.
pendingPoll = InitialPollTask;
logger = p1;
endOfStream = new yymrw();
receiveShutdown = new yymrw();
}
/// <summary>
/// Once secured, mode is not passed on and PollSecured decides. Unsecured, a flagged end of stream
/// reports readable without touching the socket.
/// </summary>
public bool Poll(int microSeconds, Rebex.Net.SocketSelectMode mode) {
try {
return activeChannel.HasValue ? PollSecured(microSeconds, activeChannel.Value()) : endOfStream.ybhbw || socket.Poll(microSeconds, mode);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
} catch (System.ObjectDisposedException) {
throw new System.OperationCanceledException();
}
}
/// <summary>
/// The microSeconds value has three cases: 0 never waits, a positive value caps the total wait, and
/// a negative value waits in slices of hesqh.jdhta.xensu ms until a result arrives. TickCount
/// differences are in ms, so elapsed is multiplied by 1000 to compare with microseconds.
/// </summary>
private bool PollSecured(int microSeconds, ydjqt channel) {
int start = System.Environment.TickCount;
int now = start;
while (true) {
if (pendingPoll == null) {
// Starts a new channel poll only when no earlier one is outstanding.
pendingPoll = channel.ytnth(ynpzj.ravzq, hesqh.jdhta.odkzn);
}
long elapsed;
System.TimeSpan wait;
if (!pendingPoll.IsCompleted) {
elapsed = (now - start) * 1000L;
if (microSeconds == 0 || microSeconds > 0 && elapsed > microSeconds) {
return false;
}
// Worked example: with microSeconds 500000 and 200 ms gone, elapsed is 200000 and wait is
// FromMilliseconds(300000 * 0.001), which is 300 ms.
wait = microSeconds > 0 ? System.TimeSpan.FromMilliseconds((microSeconds - elapsed) * 0.001) : System.TimeSpan.FromMilliseconds(hesqh.jdhta.xensu);
if (!chceu.jskhf(pendingPoll, wait) && !pendingPoll.IsCompleted) {
// An unbounded wait refreshes now and waits another slice on the same pending task.
if (microSeconds < 0) {
now = System.Environment.TickCount;
continue;
}
return false;
}
} else {
// The task is already complete, but this call is made before reading Result.
chceu.ionzo(pendingPoll);
}
int result = pendingPoll.Result;
// Cleared before the result is judged, so the next call or loop pass starts a fresh poll.
pendingPoll = null;
if (result == PollDataAvailable || GetAvailable() > 0) {
return true;
}
// A zero result is end of stream. The flag is set and the channel dropped, and true is returned so
// the caller's next read sees the end.
if (result == 0) {
endOfStream.xwqpj();
ResetChannel();
return true;
}
// Any other result with nothing buffered goes round the loop again with an updated clock.
now = System.Environment.TickCount;
}
}
public int lnwxk(byte[] p0) => Send(p0, 0, p0.Length, System.Net.Sockets.SocketFlags.None);
public int vvlqh(byte[] p0, System.Net.Sockets.SocketFlags p1) => Send(p0, 0, p0.Length, p1);
/// <summary>
/// Sends p1 bytes starting at offset 0 of p0.
/// </summary>
public int ydnaf(byte[] p0, int p1, System.Net.Sockets.SocketFlags p2) => Send(p0, 0, p1, p2);
public int Send(byte[] buffer, int offset, int size) => Send(buffer, offset, size, System.Net.Sockets.SocketFlags.None);
public int mmclh(System.ArraySegment<byte> p0) => Send(p0.Array, p0.Offset, p0.Count, System.Net.Sockets.SocketFlags.None);
/// <summary>
/// Blocks on SendCoreAsync; exceptions from the channel are translated here rather than in the
/// core.
/// </summary>
public int Send(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags) {
try {
System.Threading.Tasks.Task<int> task = SendCoreAsync(buffer, offset, size);
chceu.ionzo(task);
return task.Result;
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
} catch (System.ObjectDisposedException) {
throw new System.OperationCanceledException();
}
}
public int gobql(byte[] p0) => Receive(p0, 0, p0.Length, System.Net.Sockets.SocketFlags.None);
public int zkeva(byte[] p0, System.Net.Sockets.SocketFlags p1) => Receive(p0, 0, p0.Length, p1);
public int nqkjn(byte[] p0, int p1, System.Net.Sockets.SocketFlags p2) => Receive(p0, 0, p1, p2);
public int Receive(byte[] buffer, int offset, int size) => Receive(buffer, offset, size, System.Net.Sockets.SocketFlags.None);
public int epgok(System.ArraySegment<byte> p0) => Receive(p0.Array, p0.Offset, p0.Count, System.Net.Sockets.SocketFlags.None);
public int Receive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags) {
try {
System.Threading.Tasks.Task<int> task = ReceiveCoreAsync(buffer, offset, size);
chceu.ionzo(task);
return task.Result;
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
} catch (System.ObjectDisposedException) {
throw new System.OperationCanceledException();
}
}
/// <summary>
/// Negotiates synchronously and discards the version result that eixil returns.
/// </summary>
public void bhxnr() => chceu.ionzo(NegotiateCoreAsync());
public enxxq<Rebex.Net.TlsVersion> eixil() {
System.Threading.Tasks.Task<enxxq<Rebex.Net.TlsVersion>> task = NegotiateCoreAsync();
chceu.ionzo(task);
return task.Result;
}
public void xqyxi() => throw new System.InvalidOperationException(RenegotiationNotSupported);
/// <summary>
/// Requires securedFlag.cdccz() to return true. The active channel is detached before it is
/// disposed, so later I/O goes to the raw sockets, while secureChannel still references the
/// disposed channel for Close.
/// </summary>
public void fszuu() {
try {
if (!securedFlag.cdccz()) {
throw new System.InvalidOperationException("Socket has not been secured yet.");
}
rhmoy<eawvv> channel = activeChannel;
ResetChannel();
if (channel.HasValue) {
channel.Value().Dispose();
}
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
/// <summary>
/// The target host is taken from the endpoint's IP address text before connecting.
/// CreateHandshakeSettings uses it as the server name unless parameters.CommonName is set.
/// </summary>
public void Connect(System.Net.EndPoint remoteEP) {
SetServerNameFromEndPoint(remoteEP);
socket.Connect(remoteEP);
}
public void Connect(string serverName, int serverPort) {
targetHost = new cqquw(serverName);
socket.Connect(serverName, serverPort);
}
/// <summary>
/// Blocks with Task.Wait, so failures surface wrapped in AggregateException and are not translated
/// to TlsException.
/// </summary>
public void Shutdown(System.Net.Sockets.SocketShutdown how) => ShutdownCoreAsync(how).Wait();
/// <summary>
/// ResetChannel runs first, so nothing routes through the channel while it is being disposed. The
/// raw socket is closed here only when no channel was ever created.
/// </summary>
public void Close() {
try {
ResetChannel();
if (secureChannel.HasValue) {
secureChannel.Value().Dispose();
} else {
socket.Close();
}
if (ownsTlsSocket) {
tlsSocket.Close();
}
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
public string ajmwa {
// Returns an empty string rather than null when no host is set; the setter clears the host for
// null or empty input.
get => targetHost.xomrq ? targetHost.qxmwm : string.Empty;
set {
targetHost = string.IsNullOrEmpty(value) ? default(cqquw) : new cqquw(value);
}
}
public void Dispose() => Close();
public System.Net.EndPoint jnhzo(Rebex.Net.ISocket p0) => throw new System.NotSupportedException("This method is no longer supported.");
public Rebex.Net.ISocket hhajv() => throw new System.NotSupportedException("This method is no longer supported.");
/// <summary>
/// Returns the underlying System.Net.Sockets.Socket that jdndz.bgjsr finds, or null when there is
/// none.
/// </summary>
public System.Net.Sockets.Socket cmyaw => jdndz.bgjsr(socket).qlzcc.bmcfw(null);
public int Timeout {
get => timeouts.lltoa;
set {
// After jwpex takes the value, socket.Timeout receives the xensu it derives rather than the raw
// value.
timeouts.azfin(value);
socket.Timeout = timeouts.xensu;
}
}
public int uaifb {
get => timeouts.lltoa;
set {
timeouts.avtee(value);
jdndz.cjwvp info = jdndz.bgjsr(socket);
// When a real Socket is reachable, only its ReceiveTimeout changes; otherwise the single ISocket
// Timeout is set.
if (info.qlzcc.HasValue) {
info.qlzcc.Value().ReceiveTimeout = timeouts.xensu;
} else {
socket.Timeout = timeouts.xensu;
}
}
}
public int amceg {
get => timeouts.wxhyq;
set {
timeouts.dfsvx(value);
jdndz.cjwvp info = jdndz.bgjsr(socket);
// Same pattern as uaifb, but it sets SendTimeout from cdgcb.
if (info.qlzcc.HasValue) {
info.qlzcc.Value().SendTimeout = timeouts.cdgcb;
} else {
socket.Timeout = timeouts.cdgcb;
}
}
}
public System.Net.EndPoint RemoteEndPoint => socket.RemoteEndPoint;
public System.Net.EndPoint LocalEndPoint => socket.LocalEndPoint;
public Rebex.Net.SocketInformation Information => new Rebex.Net.SocketInformation(socket);
public bool Connected => socket.Connected;
public Rebex.Net.TlsSession jedyb {
get {
try {
// Builds a TlsSession from the oubef data reached through sessionState and its ulmjq, and gives
// null through bmcfw when no value results.
rhmoy<Rebex.Net.TlsSession> session = dkjoo.edrlu<zqoqt, Rebex.Net.TlsSession>(dkjoo.edrlu<fbflw, zqoqt>(dkjoo.xofjz<fbflw>(sessionState, state => state.ulmjq), state => state.oubef), data => new Rebex.Net.TlsSession(data));
return session.bmcfw(null);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
}
public Rebex.Net.TlsCipher dtujg {
get {
try {
// Before any negotiation sessionState has no value, and TlsCipher.okhtk is returned instead.
if (!sessionState.NoValue) {
rhmoy<Rebex.Net.TlsCipher> cipher = dkjoo.fvhyb<Rebex.Net.TlsCipher>(dkjoo.edrlu<fbflw, rhmoy<Rebex.Net.TlsCipher>>(dkjoo.xofjz<fbflw>(sessionState, state => state.ulmjq), state => state.ynnit));
return cipher.bmcfw(null);
}
return Rebex.Net.TlsCipher.okhtk;
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
}
public byte[] xzoxv() {
try {
// Returns null on the server side and when no session state exists; otherwise it returns the bytes
// from olkfy.ladlc().
if (ogazm.Entity == Rebex.Net.TlsConnectionEnd.Server) {
return null;
}
return sessionState.NoValue ? null : dkjoo.edrlu<fbflw, byte[]>(dkjoo.xofjz<fbflw>(sessionState, state => state.ulmjq), state => state.olkfy.ladlc()).bmcfw(null);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
public string pqdov {
get {
try {
// An empty wrhjd becomes null, so callers never see an empty string here.
rhmoy<string> name = dkjoo.edrlu<fbflw, string>(dkjoo.xofjz<fbflw>(sessionState, state => state.ulmjq), state => string.IsNullOrEmpty(state.wrhjd) ? null : state.wrhjd);
return name.vzqjk(() => null);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
}
public Rebex.Security.Certificates.CertificateChain rkphk {
get {
try {
rhmoy<Rebex.Security.Certificates.CertificateChain> chain = dkjoo.fvhyb<Rebex.Security.Certificates.CertificateChain>(dkjoo.edrlu<fbflw, rhmoy<Rebex.Security.Certificates.CertificateChain>>(dkjoo.xofjz<fbflw>(sessionState, state => state.ulmjq), state => dkjoo.fvhyb<Rebex.Security.Certificates.CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>>(state.hkphi, peer => peer.xiwba))));
return chain.bmcfw(null);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
}
public Rebex.Security.Certificates.CertificateChain fcczv {
get {
try {
// Same chain as rkphk, but it reads odbwn from hkphi instead of xiwba.
rhmoy<Rebex.Security.Certificates.CertificateChain> chain = dkjoo.fvhyb<Rebex.Security.Certificates.CertificateChain>(dkjoo.edrlu<fbflw, rhmoy<Rebex.Security.Certificates.CertificateChain>>(dkjoo.xofjz<fbflw>(sessionState, state => state.ulmjq), state => dkjoo.fvhyb<Rebex.Security.Certificates.CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<Rebex.Security.Certificates.CertificateChain>>(state.hkphi, peer => peer.odbwn))));
return chain.bmcfw(null);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
}
/// <summary>
/// False before negotiation, after fszuu or Close, and after PollSecured sees end of stream.
/// </summary>
public bool wprks => activeChannel.HasValue;
public Rebex.Net.TlsConnectionEnd mlypv => ogazm.Entity;
public Rebex.Net.TlsCompressionMethod tnobs => Rebex.Net.TlsCompressionMethod.None;
public Rebex.Net.TlsParameters ogazm {
get => parameters;
set {
// Throws if the current instance is in use. A null value becomes fresh defaults, and a value
// already in use elsewhere is cloned so this socket holds its own instance.
if (parameters != null && parameters.fcrjp) {
throw new System.InvalidOperationException("Cannot change parameters that are being used for a socket at the moment.");
}
if (value == null) {
value = new Rebex.Net.TlsParameters();
}
parameters = value.fcrjp ? value.Clone() : value;
}
}
public Rebex.ILogWriter uzabu {
get => logWriter;
set => logWriter = value;
}
public Rebex.Net.ISocketFactory jweoc => throw new System.NotSupportedException();
public int Available {
get {
try {
// Asks dataMonitor, which reads through the channel attached by NegotiateCoreAsync while one is
// attached.
return GetAvailable();
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
}
public string uxswn => null;
public bool ewayh(int p0) => Poll(p0, Rebex.Net.SocketSelectMode.SelectRead);
private void SetServerNameFromEndPoint(System.Net.EndPoint endPoint) {
System.Net.IPEndPoint ipEndPoint = endPoint as System.Net.IPEndPoint;
// Only an IPEndPoint with an address yields a name. Any other endpoint type leaves the host empty,
// so only CommonName can supply one.
targetHost = ipEndPoint == null || ipEndPoint.Address == null ? default(cqquw) : new cqquw(ipEndPoint.Address.ToString());
}
/// <summary>
/// As a side effect this replaces sessionState, which NegotiateCoreAsync then writes to, so it must
/// run before the channel is created.
/// </summary>
private efvwe CreateHandshakeSettings() {
vqnyo state = new vqnyo() {
obdcl = tlsSocket.zfoiu
};
sessionState = state;
Rebex.Net.TlsParameters.ivzoy versions = parameters.oqveq();
Rebex.Net.TlsParameters.raviv groups = parameters.cbnqj();
twqcv<Rebex.Net.TlsNamedGroup> namedGroups = groups.mbzbd;
// Two messages depending on lizic: curves exist but are all disabled, or none exist at all on this
// platform.
if (namedGroups.Length == 0) {
namedGroups = groups.lizic;
if (namedGroups.Length > 0) {
throw new Rebex.Net.TlsException(fsdzm.Ixesu, mdqmh.Devyp, "All usable elliptic curves have been disabled.");
}
throw new Rebex.Net.TlsException(fsdzm.Ixesu, mdqmh.Devyp, "TLS 1.3 requires elliptic curve cryptography, which needs a plugin on this platform. See https://www.rebex.net/kb/elliptic-curve-plugins/ for more information.");
}
twqcv<jhjqd> signatureAlgorithms = parameters.tsfhg().wtvii;
if (signatureAlgorithms.uvgli) {
throw new Rebex.Net.TlsException(fsdzm.Ixesu, mdqmh.Devyp, "All usable signature algorithms have been disabled.");
}
ajaat<wiwjy> cipherSuites = cfbvf.ywgwu(parameters);
rhmoy<zqoqt> storedSession;
ajaat<zqoqt> sessionCandidate;
// A stored PSK ticket is offered for resumption when the session has one; otherwise dbkll supplies
// the candidate.
if (parameters.Session != null && parameters.Session.HasPskSessionTicket) {
storedSession = parameters.Session.GetPskSessionTicket();
sessionCandidate = storedSession.Value();
} else {
sessionCandidate = zeayk.dbkll<zqoqt>();
}
ajaat<zqoqt> resumedSession = sessionCandidate;
kmzrm certificateHandler = new kmzrm(tlsSocket, parameters);
poxhi verifier = new poxhi(parameters);
// The server name is CommonName when set, otherwise targetHost. The same kmzrm instance fills both
// dtgnx and iqlme, and jwzik passes the fresh sessionState so the handshake records into it.
return new efvwe(versions.evtdg, versions.sentw, groups.whnys, groups.arpyx, signatureAlgorithms) {
kztif = cipherSuites,
fteya = string.IsNullOrEmpty(parameters.CommonName) ? targetHost : new cqquw(parameters.CommonName),
warjr = parameters,
orlsi = true,
csmkw = resumedSession,
nqptt = parameters.bqtou(),
vnjth = {
dtgnx = certificateHandler,
iqlme = certificateHandler,
oxxhz = verifier,
jwzik = sessionState
}
};
}
/// <summary>
/// secureChannel is left in place so disposal still reaches the channel. Detaching ztsvt stops
/// dataMonitor from reading through the dropped channel.
/// </summary>
private void ResetChannel() {
activeChannel = rhmoy<eawvv>.tlfzp;
if (dataMonitor != null) {
dataMonitor.ztsvt = null;
}
}
/// <summary>
/// socketExt is null when the socket does not implement ISocketExt, and the async connect members
/// then throw.
/// </summary>
private Rebex.Net.ISocketExt GetSocketExt() => socketExt ?? throw new System.NotSupportedException(NotSupportedByThisSocket);
private int GetAvailable() {
System.Threading.Tasks.Task<int> task = dataMonitor.duapl();
chceu.ionzo(task);
return task.Result;
}
public Rebex.Net.SocketState GetConnectionState() {
try {
// Reports Connected while unread data is buffered, even if the socket itself is no longer
// connected.
return pgkzp.obhec(socket) == Rebex.Net.SocketState.Connected || HasData() ? Rebex.Net.SocketState.Connected : Rebex.Net.SocketState.Closed;
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
private bool HasData() => GetAvailable() > 0;
public System.IAsyncResult BeginConnect(System.Net.EndPoint remoteEP, System.AsyncCallback callback, object state) {
SetServerNameFromEndPoint(remoteEP);
return GetSocketExt().BeginConnect(remoteEP, callback, state);
}
public System.IAsyncResult BeginConnect(string serverName, int serverPort, System.AsyncCallback callback, object state) {
targetHost = new cqquw(serverName);
return GetSocketExt().BeginConnect(serverName, serverPort, callback, state);
}
public void EndConnect(System.IAsyncResult asyncResult) {
// Called only for its throw when socketExt is null.
GetSocketExt();
socketExt.EndConnect(asyncResult);
}
public System.IAsyncResult ijbje(Rebex.Net.ISocket p0, System.AsyncCallback p1, object p2) => throw new System.NotSupportedException("This method is no longer supported.");
public System.Net.EndPoint uqbpu(System.IAsyncResult p0) => throw new System.NotSupportedException("This method is no longer supported.");
/// <summary>
/// Obsolete. This functionality is no longer supported.
/// </summary>
public System.IAsyncResult zmcbp(System.AsyncCallback p0, object p1) => throw new System.NotSupportedException("This method is no longer supported.");
/// <summary>
/// Obsolete. This functionality is no longer supported.
/// </summary>
public Rebex.Net.ISocket svwgr(System.IAsyncResult p0) => throw new System.NotSupportedException("This method is no longer supported.");
public System.IAsyncResult BeginSend(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags, System.AsyncCallback callback, object state) {
twqcv<byte> segment = eyczm.ruzyn(buffer, offset, size);
try {
// Same routing as SendCoreAsync. The unsecured path is bounded by Timeout in ms through
// dndzk.wepvd.
System.Threading.Tasks.Task task = activeChannel.HasValue ? activeChannel.Value().SendAsync(segment) : dndzk.wepvd<int>(innerSocket.SendAsync(segment), System.TimeSpan.FromMilliseconds(Timeout));
return lyvlc.qpfqf(callback, state, task);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
public int EndSend(System.IAsyncResult asyncResult) {
try {
// lyvlc.wurlt reads the int result of the task wrapped by BeginSend.
return lyvlc.wurlt<int>(asyncResult);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
/// <summary>
/// Begins to asynchronously receive data from a remote host.
/// </summary>
public System.IAsyncResult BeginReceive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags, System.AsyncCallback callback, object state) {
twqcv<byte> segment = eyczm.ruzyn(buffer, offset, size);
try {
// Reads directly from the channel or innerSocket, so this path does not check endOfStream,
// receiveShutdown or pendingPoll the way ReceiveCoreAsync does.
System.Threading.Tasks.Task task = activeChannel.HasValue ? activeChannel.Value().ReceiveAsync(segment) : dndzk.wepvd<int>(innerSocket.ReceiveAsync(segment), System.TimeSpan.FromMilliseconds(Timeout));
return lyvlc.qpfqf(callback, state, task);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
/// <summary>
/// Ends a pending asynchronous read.
/// </summary>
public int EndReceive(System.IAsyncResult asyncResult) {
try {
return lyvlc.wurlt<int>(asyncResult);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
/// <summary>
/// Begins to asynchronously negotiate a secured connection.
/// </summary>
public System.IAsyncResult bzgpb(System.AsyncCallback p0, object p1) {
// The returned IAsyncResult wraps the negotiation task, and lpbsk ends it.
System.Threading.Tasks.Task task = fvdwp();
return lyvlc.qpfqf(p0, p1, task);
}
/// <summary>
/// Ends a pending asynchronous negotiation.
/// </summary>
public void lpbsk(System.IAsyncResult p0) => lyvlc.bxoej(p0);
public async System.Threading.Tasks.Task fvdwp() {
await NegotiateCoreAsync().ConfigureAwait(false);
}
/// <summary>
/// Asynchronously closes the socket connection.
/// </summary>
public async System.Threading.Tasks.Task DisposeAsync() {
try {
ResetChannel();
// Mirrors Close but awaits the channel's and tlsSocket's async disposal.
if (secureChannel.HasValue) {
await secureChannel.Value().DisposeAsync().ConfigureAwait(false);
} else {
socket.Close();
}
if (ownsTlsSocket) {
await tlsSocket.CloseAsync().ConfigureAwait(false);
}
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
/// <summary>
/// Asynchronously negotiates a secured connection using parameters specified using <see cref="ogazm"/> property and what both sides support.
/// </summary>
public System.Threading.Tasks.Task<enxxq<Rebex.Net.TlsVersion>> fzdfr() => NegotiateCoreAsync();
/// <summary>
/// Asynchronously sends a TLS 1.3 NewSessionTicket message to client.
/// </summary>
public System.Threading.Tasks.Task wpflm() {
// Checked before the try block, so callers must negotiate first.
if (activeChannel.NoValue) {
throw new System.InvalidOperationException("Cannot send session ticket because the connection has not been secured. Call NegotiateAsync method first.");
}
try {
return activeChannel.Value().uahjq();
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
} catch (System.ObjectDisposedException) {
throw new System.OperationCanceledException();
}
}
/// <summary>
/// Receives data from a bound <see cref="TlsSocket"/> into a receive buffer.
/// </summary>
public System.Threading.Tasks.Task<int> ReceiveAsync(System.ArraySegment<byte> buffer) => ReceiveCoreAsync(buffer.Array, buffer.Offset, buffer.Count);
public async System.Threading.Tasks.Task<int> SendAsync(System.ArraySegment<byte> buffer) {
try {
return await SendCoreAsync(buffer.Array, buffer.Offset, buffer.Count).ConfigureAwait(false);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
} catch (System.ObjectDisposedException) {
throw new System.OperationCanceledException();
}
}
/// <summary>
/// Asynchronously shuts down the socket.
/// </summary>
public async System.Threading.Tasks.Task ShutdownAsync() {
try {
await ShutdownCoreAsync(System.Net.Sockets.SocketShutdown.Send).ConfigureAwait(false);
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
}
}
private async System.Threading.Tasks.Task<enxxq<Rebex.Net.TlsVersion>> NegotiateCoreAsync() {
// Runs before anything else, so a second call throws while the first is still in progress.
if (!securedFlag.xwqpj()) {
throw new System.InvalidOperationException("Socket is already secured.");
}
parameters = parameters.zxyiq();
parameters.mlzaw();
// Must come before the sessionState write below, because it replaces sessionState.
efvwe settings = CreateHandshakeSettings();
// Any entity other than Client takes the ectur.dkeav role.
wjzls config = new wjzls(ogazm.Entity != Rebex.Net.TlsConnectionEnd.Client ? ectur.dkeav : ectur.lqnch, timeouts, cfbvf.ywgwu(parameters), settings.vnjth);
wyomx channel = new wyomx(innerSocket, channelOptions, logger, config);
// The channel is attached to dataMonitor and both channel fields before the handshake completes,
// so polls and Available read through it during negotiation.
dataMonitor.ztsvt = channel;
activeChannel = secureChannel = channel;
sessionState.Value().jmvbh = channel.soyix;
enxxq<Rebex.Net.TlsVersion> result = await channel.jpzxe(settings).ConfigureAwait(false);
// A peer that offers no TLS 1.3 ends the handshake with vatat: the owning socket goes on with its
// legacy core over the bytes read so far, once the sends already started are done. A socket made
// here has no one to carry on, so the error stands.
if (result.upylm && result.spvvk.xtdpo() && !ownsTlsSocket) {
vatat fallback = (vatat)result.spvvk.ohvti.Value();
if (fallback.gsiov != null) {
await fallback.gsiov.srkri.ConfigureAwait(false);
}
// Detached so this core no longer routes through the failed channel, and the fallback's result is
// returned in its place.
dataMonitor.ztsvt = null;
activeChannel = secureChannel = rhmoy<eawvv>.tlfzp;
return await tlsSocket.FallBackAsync(fallback, ogazm).ConfigureAwait(false);
}
// Logs the negotiated cipher when htgty is set.
if (result.htgty) {
oasry.jvivi(logger, Rebex.LogLevel.Info, "TLS", "Connection secured using cipher: {0}.", dtujg);
}
return result;
}
private System.Threading.Tasks.Task<int> ReceiveCoreAsync(byte[] buffer, int offset, int count) {
twqcv<byte> segment = eyczm.ruzyn(buffer, offset, count);
// Receive shutdown throws here. After end of stream, gxrzd.fqzoe is returned without reading.
if (receiveShutdown.ybhbw) {
throw new Rebex.Net.TlsException("Could not receive data. (Receive) channel is invalid/disposed.");
} else if (!endOfStream.ybhbw) {
return ReceiveSlowAsync(buffer, offset, count, segment);
} else {
return gxrzd.fqzoe;
}
}
private async System.Threading.Tasks.Task<int> ReceiveSlowAsync(byte[] buffer, int offset, int count, twqcv<byte> segment) {
try {
// An outstanding poll is awaited first, bounded by timeouts.odkzn when not yet complete, so the
// receive starts only after it. Its result is discarded.
if (pendingPoll != null) {
if (!pendingPoll.IsCompleted) {
await dndzk.wepvd<int>(pendingPoll, timeouts.odkzn).ConfigureAwait(false);
} else {
await pendingPoll.ConfigureAwait(false);
}
pendingPoll = null;
}
// The unsecured path uses the blocking socket.Receive and wraps its count through chceu.vxofn.
int received = activeChannel.HasValue ? await activeChannel.Value().ReceiveAsync(segment).ConfigureAwait(false) : await chceu.vxofn(socket.Receive(buffer, offset, count, System.Net.Sockets.SocketFlags.None)).ConfigureAwait(false);
// Zero bytes marks end of stream, so later ReceiveCoreAsync calls and unsecured polls stop before
// the socket.
if (received == 0) {
endOfStream.xwqpj();
}
return received;
} catch (Rebex.Net.Tls13.Tls13Exception ex) {
throw Rebex.Net.TlsException.hzbro(ex);
} catch (System.ObjectDisposedException) {
throw new System.OperationCanceledException();
}
}
/// <summary>
/// No exception translation here; Send and SendAsync apply it.
/// </summary>
private System.Threading.Tasks.Task<int> SendCoreAsync(byte[] buffer, int offset, int count) {
twqcv<byte> segment = eyczm.ruzyn(buffer, offset, count);
if (activeChannel.HasValue) {
return activeChannel.Value().SendAsync(segment);
} else {
return dndzk.wepvd<int>(innerSocket.SendAsync(segment), System.TimeSpan.FromMilliseconds(Timeout));
}
}
private async System.Threading.Tasks.Task ShutdownCoreAsync(System.Net.Sockets.SocketShutdown how) {
try {
// Shutting down Receive only sets the local flag and sends nothing. Send or Both closes the
// channel's sending side when secured, and the raw socket's side otherwise.
if (how == System.Net.Sockets.SocketShutdown.Receive) {
receiveShutdown.xwqpj();
} else if (activeChannel.HasValue) {
await activeChannel.Value().ShutdownAsync().ConfigureAwait(false);
} else {
mmmph.cihgd(() => socket.Shutdown(how));
}
} finally {
// Runs in finally, so Both blocks further receives even when the shutdown above throws.
if (how == System.Net.Sockets.SocketShutdown.Both) {
receiveShutdown.xwqpj();
}
}
}
/// <summary>
/// Shared by every instance as the starting value of pendingPoll.
/// </summary>
private static readonly System.Threading.Tasks.Task<int> InitialPollTask = gxrzd.soidp<int>(1);
/// <summary>
/// Only tls-server-end-point binding is offered, derived from the server's leaf certificate.
/// </summary>
private static twqcv<Rebex.Security.Authentication.ChannelBindingType> SupportedBindingTypes = eyczm.qvniw(new [] {
Rebex.Security.Authentication.ChannelBindingType.TlsServerEndPoint
});
public Rebex.Security.Authentication.ChannelBinding cvptj(ChannelBindingSpecification p0) {
if (p0 == null) {
// Unlike GetChannelBinding, this throws on null input.
throw new System.ArgumentNullException("bindingSpecification");
}
if (!wprks) {
// Before the session is secured, and for types other than server end point, the placeholder result
// from CreateEmpty is returned instead of throwing.
return Rebex.Security.Authentication.ChannelBinding.CreateEmpty(p0);
}
if (p0.Type == Rebex.Security.Authentication.ChannelBindingType.TlsServerEndPoint) {
Rebex.Security.Certificates.CertificateChain chain = rkphk;
// The binding needs the server's leaf certificate (rkphk on both ends). Without one, the same placeholder result is
// returned.
return chain != null && chain.LeafCertificate != null ? chain.LeafCertificate.oujsp(ChannelBindingSpecification.TlsServerEndPoint) : Rebex.Security.Authentication.ChannelBinding.CreateEmpty(p0);
} else {
return Rebex.Security.Authentication.ChannelBinding.CreateEmpty(p0);
}
}
public bool crhvw(ChannelBindingSpecification p0) {
if (p0 == null) {
throw new System.ArgumentNullException("bindingSpecification");
}
// True only while secured and for types listed in SupportedBindingTypes. cvptj can still return an
// empty binding when no leaf certificate is present.
return wprks && SupportedBindingTypes.tsqwi(p0.Type);
}
/// <summary>
/// Wraps the bare type in a specification and defers to cvptj.
/// </summary>
public Rebex.Security.Authentication.ChannelBinding GetChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType) => cvptj(ChannelBindingSpecification.FromType(bindingType));
public bool HasChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType) => crhvw(ChannelBindingSpecification.FromType(bindingType));
}
}
