/*
 * Divides one multiword unsigned integer by another, both held as little-endian 32-bit words with
 * explicit lengths. Quotient words go into quotient, and the remainder stays in the dividend array
 * with dividendLength updated. Divide handles the zero and trivial cases first, sends one-word
 * divisors to a per-word loop, and sends longer divisors to a schoolbook division that estimates
 * each quotient word from the top bits of the shifted divisor and dividend.
 */
using System;
namespace galnovex {
    internal static class BitsDivider {
        const ulong BaseMaxValue = 0xFFFFFFFF;
        /// <summary>
        /// When dividendLength is below divisorLength, the quotient length is 0 and the dividend is
        /// left as it is, as the remainder.
        /// </summary>
        public static void Divide(uint[] dividend, ref int dividendLength, uint[] divisor, int divisorLength, uint[] quotient, out int quotientLength) {
            if (divisorLength == 0) {
                throw new DivideByZeroException();
            }
            if (dividendLength == 0) {
                quotientLength = 0;
                return;
            }
            if (dividendLength < divisorLength) {
                quotientLength = 0;
                return;
            }
            if (divisorLength == 1) {
                DivideByWord(dividend, ref dividendLength, divisor[0], quotient, out quotientLength);
                return;
            }
            DivideLong(dividend, ref dividendLength, divisor, divisorLength, quotient, out quotientLength);
        }
        static void DivideByWord(uint[] dividend, ref int dividendLength, uint divisor, uint[] quotient, out int quotientLength) {
            // Example: dividend {17} divided by 5 stores 3 in quotient[0] and leaves remainder 2
            // in dividend[0]; the length drops to 0 only for a zero remainder.
            if (dividendLength == 1) {
                var num = dividend[0];
                var div = num / divisor;
                if (quotient != null) {
                    quotient[0] = div;
                }
                quotientLength = 1;
                var rem = num - div * divisor;
                dividend[0] = rem;
                if (rem == 0) {
                    dividendLength = 0;
                }
                return;
            }
            quotientLength = 0;
            // Each step divides the 64-bit pair (previous remainder, current word) by the divisor,
            // and the new remainder lands in dividend[i - 1] to serve as the next high half.
            // Example: {1, 1} / 2 gives quotient[0] = 0x80000000 and remainder 1.
            for (var i = dividendLength; i > 0; i--) {
                var div2 = MakeUlong(i == dividendLength ? 0u : dividend[i], dividend[i - 1]) / divisor;
                // Zero quotient digits are not written, so the quotient array must already hold
                // zeros there; quotientLength is taken from the first nonzero digit found from the
                // top.
                if (div2 > 0) {
                    var product = div2 * divisor;
                    dividend[i - 1] -= (uint)product;
                    if (quotient != null) {
                        quotient[i - 1] = (uint)div2;
                        if (quotientLength == 0) {
                            quotientLength = i;
                        }
                    }
                }
            }
            // Only dividend[0] holds the remainder, so higher words are excluded by the length.
            dividendLength = dividend[0] != 0 ? 1 : 0;
        }
        static void DivideLong(uint[] dividend, ref int dividendLength, uint[] divisor, int divisorLength, uint[] quotient, out int quotientLength) {
            // rlen is 1 when the dividend's top divisorLength words are at least the divisor; the
            // quotient then needs one more word, so a 3-word by 2-word division yields 1 + rlen
            // words.
            int rlen = Compare(dividend, dividendLength - 1, divisor, divisorLength - 1) >= 0 ? 1 : 0;
            quotientLength = dividendLength - divisorLength + rlen;
            var shiftedMsd = divisor[divisorLength - 1];
            var shiftedLsd = divisor[divisorLength - 2];
            var shift = 31 - uewwp.xpvki(shiftedMsd);
            var rightShift = 32 - shift;
            uint d, dTemp;
            // C# masks 32-bit shift counts to five bits, so a right shift by 32 would leave its
            // operand unchanged; the shift == 0 branch avoids that. Otherwise d and dTemp hold the
            // divisor's top 64 bits shifted left by shift.
            if (shift == 0) {
                d = shiftedMsd;
                dTemp = shiftedLsd;
            } else {
                d = shiftedMsd << shift | shiftedLsd >> rightShift;
                dTemp = shiftedLsd << shift | (uint)(divisorLength >= 3 ? divisor[divisorLength - 3] >> rightShift : 0);
            }
            // i is the top word of each window; when rlen is 1 it starts one past the dividend,
            // where the word reads as 0.
            var sBig = rlen == 0 ? dividendLength - 1 : dividendLength;
            var q = quotientLength - 1;
            var i = sBig;
            while (q >= 0) {
                uint xh = i >= dividendLength ? 0 : dividend[i];
                var xm = dividend[i - 1];
                var xl = (uint)(i - 2 >= 0 ? dividend[i - 2] : 0);
                var xhi = (ulong)xh;
                ulong y;
                uint yTemp;
                if (shift == 0) {
                    y = xhi << 32 | xm;
                    yTemp = xl;
                } else {
                    var xVeryLow = (uint)(i - 3 >= 0 ? dividend[i - 3] : 0);
                    y = xhi << (32 + shift) | (ulong)xm << shift | (ulong)xl >> rightShift;
                    yTemp = (uint)(i - 2 >= 0 ? xl << shift : 0) | xVeryLow >> rightShift;
                }
                // If the estimate reaches BaseMaxValue it is capped there, and the excess is
                // folded back into rTemp so that y still equals qTemp * d + rTemp.
                var qTemp = y / d;
                var rTemp = y % d;
                if (qTemp >= BaseMaxValue) {
                    rTemp += (qTemp - BaseMaxValue) * d;
                    qTemp = BaseMaxValue;
                }
                // Each pass lowers qTemp while the second divisor word shows it is too large; once
                // rTemp no longer fits in 32 bits, the combined value cannot be formed and the
                // estimate stands.
                while (true) {
                    if (rTemp > BaseMaxValue) {
                        break;
                    }
                    if (qTemp * dTemp <= MakeUlong((uint)rTemp, yTemp)) {
                        break;
                    }
                    rTemp += d;
                    qTemp--;
                }
                if (qTemp > 0) {
                    // This subtracts qTemp times the divisor from the words q through i - 1, with
                    // borrow carrying the product's high half plus one for each word that
                    // underflowed.
                    ulong borrow = 0;
                    var j = q;
                    for (int x = 0; x < divisorLength; x++) {
                        borrow += qTemp * divisor[x];
                        var borrowTemp = (uint)borrow;
                        borrow >>= 32;
                        if (dividend[j] < borrowTemp) {
                            borrow++;
                        }
                        dividend[j] -= borrowTemp;
                        j++;
                    }
                    // The window's top word xhi is not touched by the subtraction, so a final
                    // borrow larger than it means the estimate was one too high.
                    if (borrow > xhi) {
                        qTemp--;
                        borrow = 0;
                        for (int x = 0; x < divisorLength; x++) {
                            borrow += (ulong)divisor[x] + dividend[q + x];
                            dividend[q + x] = (uint)borrow;
                            borrow >>= 32;
                        }
                    }
                    dividendLength = q + divisorLength;
                }

                if (quotient != null) {
                    quotient[q] = (uint)qTemp;
                }

                q--;
                i--;
            }

            // The remainder length is set to divisorLength without trimming leading zero words.
            dividendLength = divisorLength;
        }
        static ulong MakeUlong(uint high, uint low) {
            return (ulong)high << 32 | low;
        }
        /// <summary>
        /// Words are compared from the given top indices downward, and the result is 0 when every
        /// overlapping word matches.
        /// </summary>
        static int Compare(uint[] left, int leftIndex, uint[] right, int rightIndex) {
            for (var x = leftIndex; x >= 0 && rightIndex >= 0; x--, rightIndex--) {
                var v1 = left[x];
                var v2 = right[rightIndex];
                if (v1 < v2) {
                    return -1;
                }
                if (v1 > v2) {
                    return 1;
                }
            }
            return 0;
        }
    }
}
