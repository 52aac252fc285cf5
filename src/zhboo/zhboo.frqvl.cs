/*
 * Curve encodings stored as bytes, with values 1, 3 and 4; no member has value 2.
 */
namespace zhboo
{
    internal enum EcCurveType : byte
    {
        ExplicitPrime = 1,
        NamedCurve = 3,
        NamedCurveExtended = 4
    }
}
