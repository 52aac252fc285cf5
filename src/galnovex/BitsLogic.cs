/*
 * Bitwise NOT and AND on word arrays, always overwriting the first array in place.
 */
namespace galnovex {
    internal static class BitsLogic {
        public static void Not(uint[] bits) {
            for (var i = 0; i < bits.Length; i++) {
                bits[i] = ~bits[i];
            }
        }
        /// <summary>
        /// Words of left beyond right's length are zeroed, as though right were padded with zero
        /// words.
        /// </summary>
        public static void And(uint[] left, uint[] right) {
            if (left.Length > right.Length) {
                System.Array.Clear(left, right.Length, left.Length - right.Length);
            }
            for (var i = 0; i < right.Length && i < left.Length; i++) {
                left[i] &= right[i];
            }
        }
    }
}
