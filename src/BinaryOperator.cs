/*
 * Implements bitwise, shift, negation and three-way comparison operations over Operand values,
 * returning new Int32Value, Int64Value, SingleBox or DoubleValue results. The binary bitwise
 * methods choose a result kind through GetBinaryResultType, which ranks Object above Double,
 * Single, Int64 and then Int32, and read both operands at that width. Compare applies the same
 * ranking inline. The unary and shift methods go by the type code of their single or left operand
 * alone, and the shift count is always read as Int32. Unsupported kinds end in
 * InvalidOperationException, except in Compare, which falls back to the caller's default result.
 */
using System;

public partial class BinaryOperator
{
    public Operand BitwiseOr(Operand left, Operand right)
    {
        // Mixed widths are widened, so an Int32 ORed with an Int64 has both sides read through
        // AsInt64 before the OR.
        System.TypeCode tcx = GetBinaryResultType(left, right);
        switch (tcx)
        {
            // Only an Object result reaches this branch, because GetBinaryResultType returns just
            // the five kinds this switch names.
            default:
                throw new System.InvalidOperationException();
            case System.TypeCode.Int32:
                int n = left.AsInt32(), m = right.AsInt32();
                return new Int32Value(n | m);
            case System.TypeCode.Int64:
                long n2 = left.AsInt64(), m2 = right.AsInt64();
                return new Int64Value(n2 | m2);
            case System.TypeCode.Single:
                // Any single-precision OR ignores both operands: a 32-bit process gets NaN
                // and a 64-bit one gets zero.
                return new SingleBox(System.IntPtr.Size == 4 ? System.Single.NaN : 0.0f);
            case System.TypeCode.Double:
                return new DoubleValue(System.IntPtr.Size == 4 ? System.Double.NaN : 0.0d);
        }
    }
    public Operand BitwiseAnd(Operand left, Operand right)
    {
        // Uses the same widening as BitwiseOr, so Int32 & Int64 is computed at 64 bits.
        System.TypeCode tcx = GetBinaryResultType(left, right);
        switch (tcx)
        {
            default:
                throw new System.InvalidOperationException();
            case System.TypeCode.Int32:
                int n = left.AsInt32(), m = right.AsInt32();
                return new Int32Value(n & m);
            case System.TypeCode.Int64:
                long n2 = left.AsInt64(), m2 = right.AsInt64();
                return new Int64Value(n2 & m2);
            case System.TypeCode.Single:
                return new SingleBox(System.IntPtr.Size == 4 ? System.Single.NaN : 0.0f);
            case System.TypeCode.Double:
                return new DoubleValue(System.IntPtr.Size == 4 ? System.Double.NaN : 0.0d);
        }
    }
    /// <summary>
    /// Returns -1, 0 or 1 by comparing at the widest kind present. defaultResult is used when no
    /// branch sets a result: two distinct non-null objects, or type codes outside the ranked kinds.
    /// </summary>
    public int Compare(Operand left, Operand right, bool isUnsigned, int defaultResult)
    {
        System.TypeCode tcx = left.GetTypeCode(), tcy = right.GetTypeCode();
        int result = defaultResult;
        if (tcx == System.TypeCode.Object || tcy == System.TypeCode.Object)
        {
            object ox = left.GetValue(), oy = right.GetValue();
            // This tests reference equality on the unwrapped values. Two different non-null
            // objects match none of these tests and leave result at defaultResult.
            if (ox == oy)
                return 0;
            else if (oy == null)
                return 1;
            else if (ox == null)
                return -1;
        }
        else if (tcx == System.TypeCode.Double || tcy == System.TypeCode.Double)
        {
            // Double is tested before Single, so a Single mixed with a Double is compared at
            // double precision. Double.CompareTo orders NaN below every number and equal to
            // another NaN.
            System.Double dn, dm;
            dn = left.AsDouble();
            dm = right.AsDouble();
            result = dn.CompareTo(dm);
        }
        else if (tcx == System.TypeCode.Single || tcy == System.TypeCode.Single)
        {
            System.Single sn, sm;
            sn = left.AsSingle();
            sm = right.AsSingle();
            result = sn.CompareTo(sm);
        }
        else if (tcx == System.TypeCode.Int64 || tcy == System.TypeCode.Int64)
        {
            // isUnsigned only changes integer comparisons, switching to AsUInt64 or AsUInt32
            // reads. The object and floating branches ignore it.
            if (isUnsigned)
            {
                System.UInt64 ux, uy;
                ux = left.AsUInt64();
                uy = right.AsUInt64();
                result = ux.CompareTo(uy);
            }
            else
            {
                System.Int64 px, py;
                px = left.AsInt64();
                py = right.AsInt64();
                result = px.CompareTo(py);
            }
        }
        else if (tcx == System.TypeCode.Int32 || tcy == System.TypeCode.Int32)
        {
            if (isUnsigned)
            {
                System.UInt32 un, um;
                un = left.AsUInt32();
                um = right.AsUInt32();
                result = un.CompareTo(um);
            }
            else
            {
                System.Int32 n2, m2;
                n2 = left.AsInt32();
                m2 = right.AsInt32();
                result = n2.CompareTo(m2);
            }
        }
        // CompareTo may return any magnitude, and defaultResult passes through unchanged, so the
        // sign is folded here to exactly -1, 0 or 1.
        if (result < 0)
            return -1;
        if (result > 0)
            return 1;
        return 0;
    }
    /// <summary>
    /// Only Int32 and Int64 are accepted; floating and object values throw.
    /// </summary>
    public Operand BitwiseNot(Operand value)
    {
        switch (value.GetTypeCode())
        {
            case System.TypeCode.Int32:
                int z = value.AsInt32();
                return new Int32Value(~z);
            case System.TypeCode.Int64:
                long w = value.AsInt64();
                return new Int64Value(~w);
            default:
                throw new System.InvalidOperationException();
        }
    }
    public Operand Negate(Operand value)
    {
        switch (value.GetTypeCode())
        {
            case System.TypeCode.Int32:
                int y = value.AsInt32();
                // Two's complement negation: for 5, ~5 is -6, plus 1 gives -5. In an unchecked
                // context, int.MinValue maps back to itself.
                return new Int32Value(~y + 1);
            case System.TypeCode.Int64:
                long x = value.AsInt64();
                return new Int64Value(~x + 1L);
            case System.TypeCode.Single:
                float f = value.AsSingle();
                return new SingleBox(-f);
            case System.TypeCode.Double:
                double d = value.AsDouble();
                return new DoubleValue(-d);
            default:
                throw new System.InvalidOperationException();
        }
    }
    /// <summary>
    /// Only the left operand's type code picks the width; the count is always read as Int32, even
    /// for a 64-bit value.
    /// </summary>
    public Operand ShiftRight(Operand left, Operand right, bool isUnsigned)
    {
        System.TypeCode l = left.GetTypeCode();
        if (l == System.TypeCode.Int32)
        {
            if (isUnsigned)
            {
                uint g = left.AsUInt32();
                int count = right.AsInt32();
                // The count is masked to 0–31, so a count of 33 shifts by 1. This path fills zeros
                // from the left, while the signed path below copies the sign bit (-8 >> 1 gives
                // -4).
                return new Int32Value((int)(g >> (count & 31)));
            }
            int n = left.AsInt32();
            int shift = right.AsInt32();
            return new Int32Value(n >> (shift & 31));
        }
        if (l == System.TypeCode.Int64)
        {
            if (isUnsigned)
            {
                ulong u = left.AsUInt64();
                int count = right.AsInt32();
                // The mask is 63 here, so a count of 64 leaves the value unchanged.
                return new Int64Value((long)(u >> (count & 63)));
            }
            long n = left.AsInt64();
            int shift = right.AsInt32();
            return new Int64Value(n >> (shift & 63));
        }
        throw new System.InvalidOperationException();
    }
    /// <summary>
    /// Needs no unsigned flag, because a left shift gives the same bits either way. Counts are
    /// masked as in ShiftRight, and bits pushed past the top are dropped.
    /// </summary>
    public Operand ShiftLeft(Operand left, Operand right)
    {
        switch (left.GetTypeCode())
        {
            default:
                throw new System.InvalidOperationException();
            case System.TypeCode.Int32:
                int n = left.AsInt32() << (right.AsInt32() & 31);
                return new Int32Value(n);
            case System.TypeCode.Int64:
                long n2 = left.AsInt64() << (right.AsInt32() & 63);
                return new Int64Value(n2);
        }
    }
    /// <summary>
    /// Any type code not named below, Boolean for example, falls through to Int32, so callers then
    /// read it through AsInt32.
    /// </summary>
    private System.TypeCode GetBinaryResultType(Operand left, Operand right)
    {
        // Same order as Compare's checks: an object on either side, else the wider kind.
        System.TypeCode tcx = left.GetTypeCode(), tcy = right.GetTypeCode();
        if (tcx == System.TypeCode.Object || tcy == System.TypeCode.Object)
            return System.TypeCode.Object;
        if (tcx == System.TypeCode.Double || tcy == System.TypeCode.Double)
            return System.TypeCode.Double;
        if (tcx == System.TypeCode.Single || tcy == System.TypeCode.Single)
            return System.TypeCode.Single;
        if (tcx == System.TypeCode.Int64 || tcy == System.TypeCode.Int64)
            return System.TypeCode.Int64;
        return System.TypeCode.Int32;
    }
}
