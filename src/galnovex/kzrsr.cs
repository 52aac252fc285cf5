/*
 * Turns a rhmoy<ztsuh> into a string through mqypa, given dskxd and a delegate returning NoneText;
 * p0 equal to one made from a null ztsuh throws.
 */
namespace galnovex {
    using System;
    internal static class kzrsr {
        public const string NoneText = "None.";
        public static string nvbas(this rhmoy<ztsuh> p0) {
            if (p0 == (rhmoy<ztsuh>)(ztsuh)null) {
                throw new System.ArgumentNullException("optAlert");
            }
            return p0.mqypa<string>((rbuys<ztsuh, string>)(x => x.dskxd()), () => NoneText);
        }
    }
}
