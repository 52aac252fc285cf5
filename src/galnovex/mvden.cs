/*
 * Extension helpers on baqwu numbers used by the Ed25519 key code: integer powers by repeated
 * multiplication, an odd test, byte export in reversed order, base-10 parsing and text formatting.
 * Each method is independent and keeps no state.
 */
using System;
using System.Text;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal static class mvden
    {
        /// <summary>
        /// Returns raised value.
        /// </summary>
        public static baqwu umons(this baqwu b, baqwu e)
        {
            // ReSharper disable once MergeConditionalExpression
            if(b == 0) return 0;
            // Because b is tested first, 0^0 returns 0. Otherwise b is multiplied in e times, so
            // 3^4 goes 3, 9, 27, 81.
            if(e == 0) return 1;
            
            // ReSharper disable once JoinDeclarationAndInitializer
            baqwu r = 1;

            for(;;)
            {
                r *= b;
                
                if(e == 1)
                {
                    break;
                }

                e -= 1;
            }

            return r;
        }

        /// <summary>
        /// Returns value indicating whether number is odd.
        /// </summary>
        public static bool vtrfh(this baqwu number)
        {
            // A number counts as odd exactly when ggaac is false.
            return !number.ggaac;
        }

        public static void qaypp(this baqwu b, byte[] to)
        {
            wotqy(b, to, 0);
        }

        public static void wotqy(this baqwu b, byte[] to, int toOffset)
        {
            // Writes every byte of xcdst(false) in reverse order starting at toOffset; bytes past
            // that length are left as they were.
            var bytes = b.xcdst(false);
            var bytesLength = bytes.Length;

            var i = bytesLength - 1;
            var j = toOffset;

            while(i >= 0)
            {
                to[j++] = bytes[i--];
            }
        }

        /// <summary>
        /// Parses base-10 number.
        /// </summary>
        /// <param name="txt">Input value.</param>
        public static baqwu sytig(string txt)
        {
            var result = (baqwu)0;
            
            // Any character outside 0 to 9, including a sign, throws, and an empty string yields
            // 0. For example, "493" builds 4, then 49, then 493.
            foreach(var chr in txt)
            {
                if(chr < '0' || chr > '9')
                {
                    throw new FormatException("Not a base10 number.");
                }

                result = result * 10 + (chr - '0');
            }

            return result;
        }

        /// <summary>
        /// Returns string representation of number in specified format.
        /// </summary>
        /// <param name="value">Number to format.</param>
        /// <param name="format">Format specifier.</param>
        public static string piqih(this baqwu value, string format)
        {
            // "x" and "X" only change the case of ToString's output, "d" and "D" force decimal
            // digits, and any other format falls back to ToString.
            switch(format)
            {
                case "x":
                    return value.ToString().ToLower();
                case "X":
                    return value.ToString().ToUpper();
                case "d":
                case "D":
                    return ToDecimal(value);
                default:
                    return value.ToString();
            }
        }

        private static string ToDecimal(this baqwu value)
        {
            // Zero is handled up front because the digit loop below would otherwise produce an
            // empty string.
            if(value == 0)
            {
                return "0";
            }

            var builder = new StringBuilder();
            var negative = (value < 0);

            if(negative)
            {
                value = value.sqjdf();
            }

            while(value > 0)
            {
                // Each pass divides by 10 and prepends the remainder, so 120 yields 0, 2, 1 and
                // builds "120".
                baqwu.gwkwi(value, 10, out value, out var digit);
                builder.Insert(0, digit.ToString());
            }

            if(negative)
            {
                builder.Insert(0, "-");
            }

            return builder.ToString();
        }
    }
}
