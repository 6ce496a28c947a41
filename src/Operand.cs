/*
 * Boxes a value as an Operand and lets BinaryOperator read it as any of six number types through
 * the virtual As methods, with GetTypeCode naming its kind. The base reports TypeCode.Object and
 * throws InvalidOperationException from every read. Each number subclass first unboxes to its own
 * exact type, then converts.
 */
using System;

// The value that BinaryOperator's operations take and return. The base holds an object
// reference, null included; the number kinds below override what differs.
public class Operand
{
    /// <summary>
    /// Set once by the constructor. Subclasses unbox it by exact type, so the boxed type must match
    /// the constructor's parameter type or the cast throws.
    /// </summary>
    private readonly object value;

    public Operand(object value)
    {
        this.value = value;
    }

    public object GetValue()
    {
        return value;
    }

    public virtual System.TypeCode GetTypeCode()
    {
        return System.TypeCode.Object;
    }

    // An object operand holds no number to read.
    public virtual int AsInt32() => throw new System.InvalidOperationException();
    public virtual long AsInt64() => throw new System.InvalidOperationException();
    public virtual uint AsUInt32() => throw new System.InvalidOperationException();
    public virtual ulong AsUInt64() => throw new System.InvalidOperationException();
    public virtual float AsSingle() => throw new System.InvalidOperationException();
    public virtual double AsDouble() => throw new System.InvalidOperationException();
}

// The number kinds read their value with C#'s plain unchecked casts.
public class Int32Value : Operand
{
    public Int32Value(int value) : base(value)
    {
    }

    public override System.TypeCode GetTypeCode() => System.TypeCode.Int32;
    public override int AsInt32() => (int)GetValue();
    public override long AsInt64() => (int)GetValue();
    /// <summary>
    /// The casts keep the bits. -1 reads as 4294967295 for uint, and sign-extends to
    /// 18446744073709551615 for ulong.
    /// </summary>
    public override uint AsUInt32() => (uint)(int)GetValue();
    public override ulong AsUInt64() => (ulong)(int)GetValue();
    public override float AsSingle() => (int)GetValue();
    public override double AsDouble() => (int)GetValue();
}

public class Int64Value : Operand
{
    public Int64Value(long value) : base(value)
    {
    }

    public override System.TypeCode GetTypeCode() => System.TypeCode.Int64;
    /// <summary>
    /// Only the low 32 bits remain: 1L &lt;&lt; 32 reads as 0, and 4294967295L reads as -1.
    /// </summary>
    public override int AsInt32() => (int)(long)GetValue();
    public override long AsInt64() => (long)GetValue();
    public override uint AsUInt32() => (uint)(long)GetValue();
    public override ulong AsUInt64() => (ulong)(long)GetValue();
    /// <summary>
    /// A float holds 24 significant bits, so 16777217L reads as 16777216.
    /// </summary>
    public override float AsSingle() => (long)GetValue();
    public override double AsDouble() => (long)GetValue();
}

public class SingleBox : Operand
{
    public SingleBox(float value) : base(value)
    {
    }

    public override System.TypeCode GetTypeCode() => System.TypeCode.Single;
    /// <summary>
    /// Truncates toward zero: 2.7f reads as 2, and -2.7f reads as -2.
    /// </summary>
    public override int AsInt32() => (int)(float)GetValue();
    public override long AsInt64() => (long)(float)GetValue();
    public override uint AsUInt32() => (uint)(float)GetValue();
    public override ulong AsUInt64() => (ulong)(float)GetValue();
    public override float AsSingle() => (float)GetValue();
    public override double AsDouble() => (float)GetValue();
}

public class DoubleValue : Operand
{
    public DoubleValue(double value) : base(value)
    {
    }

    public override System.TypeCode GetTypeCode() => System.TypeCode.Double;
    public override int AsInt32() => (int)(double)GetValue();
    public override long AsInt64() => (long)(double)GetValue();
    public override uint AsUInt32() => (uint)(double)GetValue();
    public override ulong AsUInt64() => (ulong)(double)GetValue();
    /// <summary>
    /// Rounds to the nearest float. Doubles beyond float's range become infinity.
    /// </summary>
    public override float AsSingle() => (float)(double)GetValue();
    public override double AsDouble() => (double)GetValue();
}
