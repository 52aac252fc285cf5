namespace galnovex
{
    /// <summary>
    /// A node of an ASN.1 structure that a kpdfr decoder fills and a gqxtn encoder writes.
    /// mukxj receives the node's own tag, tbfyx hands out the node for each child, izzcn receives
    /// the contents of a primitive element, bcyuv ends the element and bbgut writes it whole.
    /// </summary>
    interface owhmv
    {
        void mukxj(impwc p0, bool p1, int p2);

        owhmv tbfyx(impwc p0, bool p1, int p2);

        void izzcn(byte[] p0, int p1, int p2);

        void bcyuv();

        void bbgut(gqxtn p0);
    }
}
