/*
 * Declares shared types with no executable logic: constant holders, interfaces, enums, a struct
 * and two delegates that other code implements, switches on or passes around. Interfaces fix
 * member signatures only, so behaviour lives entirely in implementers. Several enums start above
 * zero, so their default value names no member.
 */
namespace galnovex
{



    static class lzubb
    {
        /// <summary>
        /// Casts the integer 7 to Rebex's SymmetricKeyAlgorithmId, so this const names one fixed
        /// algorithm id that is baked into callers at compile time.
        /// </summary>
        public const Rebex.Security.Cryptography.SymmetricKeyAlgorithmId ejbyq = ((Rebex.Security.Cryptography.SymmetricKeyAlgorithmId)7);
    }


    /// <summary>
    /// Contract pairing whole-buffer access (byte array result), output to a Stream, single-byte
    /// lookup by a long position, and a long-valued property.
    /// </summary>
    interface mfdjm
    {
        byte[] nwung();

        void lfrzt(System.IO.Stream p0);

        byte ahyjd(long p0);

        long ijpuw {get;}
    }

    /// <summary>
    /// Members come in bool-returning and void pairs for four cases: no value, a T0 value, an
    /// exception sequence and a single exception. These match the shapes of TaskCompletionSource's
    /// Try and plain setters, with the target source passed in rather than held.
    /// </summary>
    interface mhcoz<T0>
    {
        bool mvfvx(System.Threading.Tasks.TaskCompletionSource<T0> p0);

        void bbnsw(System.Threading.Tasks.TaskCompletionSource<T0> p0);

        bool danpv(T0 p0, System.Threading.Tasks.TaskCompletionSource<T0> p1);

        void qibcn(T0 p0, System.Threading.Tasks.TaskCompletionSource<T0> p1);

        bool evjsh(System.Collections.Generic.IEnumerable<System.Exception> p0, System.Threading.Tasks.TaskCompletionSource<T0> p1);

        bool kcvpc(System.Exception p0, System.Threading.Tasks.TaskCompletionSource<T0> p1);

        void mudow(System.Collections.Generic.IEnumerable<System.Exception> p0, System.Threading.Tasks.TaskCompletionSource<T0> p1);

        void nejfy(System.Exception p0, System.Threading.Tasks.TaskCompletionSource<T0> p1);
    }



    /// <summary>
    /// Has no zero member, so default(mwxye) and uninitialised fields equal 0, which matches none
    /// of -1, 1 or 2.
    /// </summary>
    enum mwxye : int
    {
        hbdci = -1,
        pnqjf = 1,
        tihes = 2,
    }

    enum nalwt : byte
    {
        jpcsq = 0,
        qdyhb = 1,
        mhgbe = 2,
    }

    /// <summary>
    /// Implementers must satisfy hqhmq and also provide Dispose.
    /// </summary>
    interface ncszt : hqhmq, System.IDisposable
    {
        twqcv<Rebex.Security.Certificates.DistinguishedName> lxhvh(cqquw p0);
    }

    /// <summary>
    /// Mutable struct with public fields. Copying it copies the array references, so copies share
    /// the same byte arrays. A default instance has all four fields null.
    /// </summary>
    struct ngrfj
    {
        public string ehwgm;
        public byte[] isgja;
        public byte[] dgcsc;
        public byte[] poqie;
    }


    static class nvizv
    {
        internal const int ylgmo = 15;
        internal const int ldyhu = 16;
    }

    interface nyrvn : zalon
    {
        wtyes dojpt();
    }

    enum ojiww : int
    {
        ifyfd = 0,
        amydp = 1,
        grqjq = 2,
    }

    interface okbzb : hlafn, System.IDisposable
    {
        void oqtno(byte[] p0, int p1, int p2);
    }


    enum oumhv : int
    {
        rzqts = 0,
        ryhbn = 1,
        bgznu = 2,
    }

    enum owgqv : int
    {
        lqipp = 0,
        gsdiw = 1,
    }

    /// <summary>
    /// Numbering runs 1 to 27 with no gaps. The unnamed value 0 is what default(oyvlf) yields.
    /// </summary>
    enum oyvlf : int
    {
        lvazs = 1,
        zumrc = 2,
        sijzp = 3,
        rwxks = 4,
        pwkiu = 5,
        auayq = 6,
        nmfvo = 7,
        kvuvq = 8,
        chtcb = 9,
        aifbz = 10,
        oqwyo = 11,
        lhyst = 12,
        lxzyw = 13,
        zgqxy = 14,
        jjchs = 15,
        fkgyn = 16,
        fburq = 17,
        pvwuk = 18,
        lnkel = 19,
        tayro = 20,
        oochw = 21,
        gxshi = 22,
        xmacl = 23,
        rhmou = 24,
        pihec = 25,
        aotho = 26,
        tuomz = 27,
    }


    delegate bool pkwqw(lmfev log, int sessionObjectId, System.Exception error);

    enum pnuog : int
    {
        gomka = 0,
        dshof = 1,
        vxkew = 2,
    }


    interface qdlez : System.IDisposable
    {
        void ksgck(Rebex.Net.SshAuthenticationAgentType p0, int p1);

        void gtbei();

        int ydeim(twqcv<byte> p0);

        int auypb(twqcv<byte> p0);
    }

    interface qhwtt
    {
        bool boqqh(beyft p0);

        byte[] ldzlz(byte[] p0, beyft p1);

        bool vxril(byte[] p0, byte[] p1, beyft p2);
    }



    delegate ltpww quagu(System.Net.EndPoint remoteEndPoint, System.Threading.CancellationToken ct);

    /// <summary>
    /// A node that is itself a zpfbe and can also be enumerated as a sequence of zpfbe.
    /// </summary>
    interface rcpya : zpfbe, System.Collections.Generic.IEnumerable<zpfbe>, System.Collections.IEnumerable
    {
        zpfbe kwcti {get;}

        zpfbe mdqlc();

        atftq mjudh();

        atftq isoha();
    }


    enum rsbdu : byte
    {
        xfvhj = 1,
        jzpdc = 2,
        teefo = 3,
    }

    enum rumdf : int
    {
        bgbij = 1,
        szcgm = 2,
    }


    enum sirqw : int
    {
        rdutm = 0,
        tsifx = 1,
        qvxby = 2,
        bzuox = 3,
        iixjl = 4,
        dwjbu = 5,
    }


    /// <summary>
    /// Marked as flags, so hqgyn (3) equals tqgar | tfmag (1 | 2), not a separate bit.
    /// </summary>
    [System.Flags]
    enum srema : int
    {
        tqgar = 1,
        tfmag = 2,
        hqgyn = 3,
    }

    enum srmfy : int
    {
        vgupt = 0,
        yhkpy = 1,
        twsnj = 2,
        drwpk = 3,
    }

    enum svpnj : int
    {
        ljfry = 0,
        ujkzl = 1,
        npzym = 2,
    }





    /// <summary>
    /// Values skip 2, so a cast from 2 gives an unnamed txmso.
    /// </summary>
    enum txmso : byte
    {
        jgltc = 1,
        humdb = 3,
        rwoar = 4,
    }






    /// <summary>
    /// pbydx uses 255, the largest value a byte-backed enum can hold.
    /// </summary>
    enum vcoxh : byte
    {
        qjbnv = 0,
        fhfif = 1,
        jotxl = 2,
        pbydx = 255,
    }


    enum vhuny : byte
    {
        shnkp = 0,
        antuk = 1,
        omtov = 2,
    }

    /// <summary>
    /// All members are const, so callers receive copies of these values at compile time. hmiad
    /// carries the error text for a failed authentication tag check.
    /// </summary>
    static class vriuf
    {
        public const int zrudt = 8;
        public const int woehr = 16;
        public const int uypqx = 12;
        public const int hxawx = 16;
        public const string hmiad = "Authentication tag check failed.";
    }

    interface vwlhi
    {
        Rebex.Security.Cryptography.KeyMaterialDeriver yvzxq(byte[] p0);
    }


    enum vzfol : int
    {
        ghxot = 0,
        ymvqp = 1,
        zdfrt = 2,
    }

    interface wgskc
    {
        System.Collections.Generic.IEnumerable<zpfbe> fsqhs(System.Collections.Generic.IEnumerable<yocrm> p0);

        /// <summary>
        /// TNode must be a reference type implementing zpfbe, which is what lets results be typed
        /// more narrowly than zpfbe.
        /// </summary>
        System.Collections.Generic.IEnumerable<TNode> sznji<TNode>(System.Collections.Generic.IEnumerable<yocrm> p0) where TNode : class, zpfbe;

        zpfbe mlpfn(yocrm p0);

        TNode xwxay<TNode>(yocrm p0) where TNode : class, zpfbe;

        bool nigyr(yocrm p0);

        bool aacna(zpfbe p0);

        kaidl akgoi();
    }


    enum xunbn : int
    {
        zpmim = 1,
        crxwj = 2,
    }

    interface xvyte
    {
        bool qwkih();

        Rebex.Net.ISocket Socket {get;}
    }

    interface yoynh
    {
        gnpgt stqcv {get;}
    }


    /// <summary>
    /// Generic read and write pair keyed by an object and a string. The type argument fixes both
    /// the returned type and the stored value type.
    /// </summary>
    interface ysoxl
    {
        T gmtki<T>(object p0, string p1);

        void eclkc<T>(object p0, string p1, T p2);
    }

    enum yuvbo : int
    {
        ydang = 0,
        ctfvw = 1,
    }
}
