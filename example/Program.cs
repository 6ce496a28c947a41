/*
 * Prints BinaryOperator's bitwise, negate, shift and compare results for small Int32 and Int64
 * operands to the console.
 */
using System;

BinaryOperator op = new BinaryOperator();
Operand twelve = new Int32Value(12), ten = new Int32Value(10), minusOne = new Int64Value(-1);
System.Console.WriteLine("12 | 10 = " + op.BitwiseOr(twelve, ten).GetValue());
System.Console.WriteLine("12 & 10 = " + op.BitwiseAnd(twelve, ten).GetValue());
System.Console.WriteLine("~12 = " + op.BitwiseNot(twelve).GetValue());
System.Console.WriteLine("-(12) = " + op.Negate(twelve).GetValue());
System.Console.WriteLine("12 << 2 = " + op.ShiftLeft(twelve, new Int32Value(2)).GetValue());
// The true flag selects the zero-filling shift, as the tests expect, so all-ones -1L keeps only
// its top four bits: 15.
System.Console.WriteLine("-1L >>> 60 = " + op.ShiftRight(minusOne, new Int32Value(60), true).GetValue());
System.Console.WriteLine("compare(-1L, 10) signed = " + op.Compare(minusOne, ten, false, 0));
System.Console.WriteLine("compare(-1L, 10) unsigned = " + op.Compare(minusOne, ten, true, 0));
