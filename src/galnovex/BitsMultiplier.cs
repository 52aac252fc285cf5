/*
 * Schoolbook multiplication of two little-endian word arrays, building each result word as a
 * column sum of partial products.
 */
namespace galnovex {
    internal static class BitsMultiplier {
        /// <summary>
        /// result needs left.Length + right.Length words, and every one of them is written. The
        /// shorter operand is swapped into left, since Interlocked.Exchange just swaps the two
        /// local references. The three loops cover the columns where the diagonal grows, spans left
        /// fully, and shrinks.
        /// </summary>
        public static void Multiply(uint[] left, uint[] right, uint[] result) {
            ulong u64 = 0, carry = 0;
            if (right.Length < left.Length) {
                right = System.Threading.Interlocked.Exchange(ref left, right);
            }
            for (int x = 0; x < left.Length; x++) {
                int i = x;
                int y = 0;
                while (i >= 0) {
                    var tmp = (ulong)left[i] * (ulong)right[y];
                    // Low halves accumulate in u64 and high halves in carry, so neither sum
                    // overflows. After each column, its low word is stored and (u64 >> 32) + carry
                    // seeds the next column. Example: {2} × {3, 5} gives {6, 10, 0}.
                    u64 += (uint)tmp;
                    carry += tmp >> 32;
                    i--; y++;
                }
                result[x] = (uint)u64;
                u64 = (u64 >> 32) + carry;
                carry = 0;
            }
            for (int x = left.Length; x < right.Length; x++) {
                int i = left.Length - 1;
                int y = x - i;
                while (i >= 0) {
                    var tmp = (ulong)left[i] * (ulong)right[y];
                    u64 += (uint)tmp;
                    carry += tmp >> 32;
                    i--; y++;
                }
                result[x] = (uint)u64;
                u64 = (u64 >> 32) + carry;
                carry = 0;
            }
            for (int x = right.Length; x < right.Length + left.Length; x++) {
                int i = left.Length - 1;
                for (int y = x - i; y < right.Length; y++) {
                    var tmp = (ulong)left[i] * (ulong)right[y];
                    u64 += (uint)tmp;
                    carry += tmp >> 32;
                    i--;
                }
                result[x] = (uint)u64;
                u64 = (u64 >> 32) + carry;
                carry = 0;
            }
        }
    }
}
