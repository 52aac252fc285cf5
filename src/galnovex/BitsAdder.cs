/*
 * Adds either a single word or a whole word array in place into a little-endian array of 32-bit
 * words, carrying upward through the higher words.
 */
namespace galnovex {
    internal static class BitsAdder {
        /// <summary>
        /// The loop stops once the running sum has nothing above its low word, and carryOut is what
        /// is left past the last word; for example, adding 1 to {0xFFFFFFFF} leaves {0} with
        /// carryOut 1.
        /// </summary>
        public static void AddWord(uint[] bits, uint value, out uint carryOut) {
            var ae = (ulong)value;
            for (var i = 0; i < bits.Length && ae > 0; ae >>= 32, i++) {
                ae += bits[i];
                bits[i] = (uint)ae;
            }
            carryOut = (uint)ae;
        }
        /// <summary>
        /// left must be at least as long as right, and any carry out of left's top word is
        /// discarded.
        /// </summary>
        public static void Add(uint[] left, uint[] right) {
            ulong carry = 0;
            for (var x = 0; x < right.Length; x++) {
                carry += left[x] + (ulong)right[x];
                left[x] = (uint)(0xFF_FF_FF_FF & carry);
                carry >>= 32;
            }
            if (carry > 0) {
                for (int x = right.Length; x < left.Length && carry > 0; carry >>= 32, x++) {
                    carry += left[x];
                    left[x] = (uint)carry;
                }
            }
        }
    }
}
