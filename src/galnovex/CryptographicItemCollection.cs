/*
 * Keeps cryptographic entries of type kkuli, and through owhmv.tbfyx creates a fresh entry, adds
 * it to somri and returns it, ignoring all three arguments.
 */
namespace galnovex {
    using Rebex.Security.Cryptography;
    
    internal class CryptographicItemCollection : Rebex.Security.Cryptography.CryptographicCollection<kkuli>, owhmv {
        
        public CryptographicItemCollection() : 
                base(impwc.nrdnv) {
        }
        
        owhmv owhmv.tbfyx(impwc p0, bool p1, int p2) {
            kkuli item = new kkuli();
            somri.Add(item);
            return item;
        }
        
        void owhmv.bcyuv() {
        }
    }
}
