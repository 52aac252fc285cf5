/*
 * The SSH message numbers (RFC 4250, 4.1).
 */
namespace galnovex
{
    /// <summary>
    /// Several members share a value, such as bdftl, zulhy and msjkz at 30, and gtjos, jdznj, nxntx
    /// and zikjx at 60. These are aliases of one value. A switch cannot have case labels for two
    /// aliases, and ToString or Enum.GetName may return any of the aliased names. The underlying
    /// type is byte, so new values must stay within 0 to 255.
    /// </summary>
    enum mcsuk : byte
    {
        dsvdf = 1,
        vfypc = 2,
        quagi = 3,
        heymb = 4,
        nnsvx = 5,
        infge = 6,
        nukif = 7,
        zbpfp = 20,
        svdhl = 21,
        /// <summary>
        /// Equal to zulhy and msjkz. Comparisons cannot tell these three apart.
        /// </summary>
        bdftl = 30,
        vgaea = 31,
        zulhy = 30,
        nrcau = 31,
        ddoub = 32,
        ytbzi = 33,
        evwhu = 34,
        msjkz = 30,
        pkupu = 31,
        hahrk = 50,
        qejqz = 51,
        vtztd = 52,
        cxpbn = 53,
        gtjos = 60,
        /// <summary>
        /// jdznj, nxntx and zikjx hold the same value as gtjos. rzljx and vcseg are both 61.
        /// </summary>
        jdznj = 60,
        nxntx = 60,
        rzljx = 61,
        zikjx = 60,
        vcseg = 61,
        hnouj = 63,
        xoddm = 64,
        kxpyu = 65,
        xswsn = 66,
        kluvy = 80,
        mlpjh = 81,
        ynpdg = 82,
        tpivb = 90,
        ithhy = 91,
        sdfbq = 92,
        beyrx = 93,
        pakrz = 94,
        tvtoi = 95,
        ufklg = 96,
        lmmug = 97,
        ejunu = 98,
        mxwfa = 99,
        vkevf = 100,
    }
}
