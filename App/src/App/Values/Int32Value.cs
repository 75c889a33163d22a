/*
 * Holds an int32, the form the narrow values take when they are pushed on the evaluation stack.
 */
using System;

namespace App.Values;

public sealed class Int32Value : PrimitiveValue
{
	private int number;

	public Int32Value(int value)
	{
		number = value;
	}

	public override TypeCode CalcTypeCode()
	{
		return TypeCode.Int32;
	}

	public override int ToInt32()
	{
		return number;
	}
}
