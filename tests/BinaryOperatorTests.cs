/*
 * xUnit tests that pin BinaryOperator's expected results on Operand values. They check bitwise,
 * negate, shift and compare on each number kind, which mixes throw InvalidOperationException, and
 * how shift counts, overflow and floating operands behave.
 */
using System;
using Xunit;

public class BinaryOperatorTests
{
    private readonly BinaryOperator op = new BinaryOperator();

    [Fact]
    public void BitwiseOrCombinesBits()
    {
        // GetValue is compared as a boxed object, so the literal's type is checked too: int 14
        // passes, 14L would not.
        Assert.Equal(14, op.BitwiseOr(new Int32Value(12), new Int32Value(10)).GetValue());
    }

    [Fact]
    public void BitwiseAndKeepsCommonBits()
    {
        Assert.Equal(8, op.BitwiseAnd(new Int32Value(12), new Int32Value(10)).GetValue());
    }

    [Fact]
    public void BitwiseNotFlipsBits()
    {
        Assert.Equal(-13, op.BitwiseNot(new Int32Value(12)).GetValue());
    }

    [Fact]
    public void NegateFlipsSign()
    {
        Assert.Equal(-2.5d, op.Negate(new DoubleValue(2.5d)).GetValue());
    }

    [Fact]
    public void ShiftLeftMovesBitsUp()
    {
        // A count of 40 only fits a 64-bit kind, so the expected value is a long.
        Assert.Equal(3L << 40, op.ShiftLeft(new Int64Value(3L), new Int32Value(40)).GetValue());
    }

    [Fact]
    public void ShiftRightIsArithmeticOrLogical()
    {
        Assert.Equal(-4, op.ShiftRight(new Int32Value(-8), new Int32Value(1), false).GetValue());
        // -8 is 0xFFFFFFF8. Filling with a zero bit gives 0x7FFFFFFC, while keeping the sign gives
        // -4.
        Assert.Equal(0x7FFFFFFC, op.ShiftRight(new Int32Value(-8), new Int32Value(1), true).GetValue());
    }

    [Fact]
    public void CompareGivesSign()
    {
        Assert.Equal(-1, op.Compare(new Int32Value(3), new Int32Value(5), false, 0));
    }

    [Fact]
    public void BinaryKindIsTheWiderOneAndObjectsThrow()
    {
        // The long result keeps bit 40, which 32 bits could not hold.
        Assert.Equal((1L << 40) | 1L, op.BitwiseOr(new Int32Value(1), new Int64Value(1L << 40)).GetValue());
        Assert.Throws<System.InvalidOperationException>(() => op.BitwiseOr(new Operand("x"), new Int32Value(1)));
        Assert.Throws<System.InvalidOperationException>(() => op.BitwiseAnd(new Int32Value(1), new Operand(null)));
        Assert.Throws<System.InvalidOperationException>(() => op.BitwiseNot(new SingleBox(1.0f)));
        Assert.Throws<System.InvalidOperationException>(() => op.ShiftLeft(new SingleBox(1.0f), new Int32Value(1)));
        Assert.Throws<System.InvalidOperationException>(() => op.ShiftRight(new SingleBox(1.0f), new Int32Value(1), false));
    }

    [Fact]
    public void CompareRules()
    {
        // Unsigned reads put -1 above 1, in both widths.
        Assert.Equal(1, op.Compare(new Int32Value(-1), new Int32Value(1), true, 0));
        Assert.Equal(1, op.Compare(new Int64Value(-1L), new Int64Value(1L), true, 0));
        // A Double with an Int32 compares as doubles; NaN sorts below a number.
        Assert.Equal(1, op.Compare(new DoubleValue(1.5d), new Int32Value(1), false, 0));
        Assert.Equal(-1, op.Compare(new DoubleValue(double.NaN), new Int32Value(0), false, 0));
        object a = new object();
        // With the last argument at 5: the same reference gives 0, non-null sorts above null, and
        // two distinct objects give 1.
        Assert.Equal(0, op.Compare(new Operand(a), new Operand(a), false, 5));
        Assert.Equal(1, op.Compare(new Operand(a), new Operand(null), false, 5));
        Assert.Equal(-1, op.Compare(new Operand(null), new Operand(a), false, 5));
        Assert.Equal(1, op.Compare(new Operand(a), new Operand(new object()), false, 5));
    }

    [Fact]
    public void ShiftCountsAreMaskedAndNegateWraps()
    {
        // The count is masked: 33 & 31 is 1, so 1 << 33 gives 2.
        Assert.Equal(2, op.ShiftLeft(new Int32Value(1), new Int32Value(33)).GetValue());
        // 64 & 63 is 0, so -1L comes back unchanged.
        Assert.Equal(-1L, op.ShiftRight(new Int64Value(-1L), new Int32Value(64), true).GetValue());
        // int.MinValue has no positive counterpart, so negating it wraps back to itself.
        Assert.Equal(int.MinValue, op.Negate(new Int32Value(int.MinValue)).GetValue());
    }

    [Fact]
    public void FloatingOrAndGiveThePointerSizeResult()
    {
        // The expected value depends on IntPtr.Size: NaN in a 32-bit process, zero otherwise. Its
        // kind follows the wider operand.
        float single = System.IntPtr.Size == 4 ? float.NaN : 0.0f;
        double dbl = System.IntPtr.Size == 4 ? double.NaN : 0.0d;
        Assert.Equal(single, op.BitwiseOr(new SingleBox(3.0f), new Int32Value(1)).GetValue());
        Assert.Equal(dbl, op.BitwiseOr(new SingleBox(3.0f), new DoubleValue(1.0d)).GetValue());
        Assert.Equal(single, op.BitwiseAnd(new SingleBox(3.0f), new SingleBox(1.0f)).GetValue());
        Assert.Equal(dbl, op.BitwiseAnd(new Int64Value(3L), new DoubleValue(1.0d)).GetValue());
    }
}
