/*
 * Holds an array reference, and SetValue casts its argument to Array, so a non-array throws
 * InvalidCastException.
 */
using System;

namespace App.Values;

public sealed class ArrayValue : PrimitiveValue
{
	private Array array;

	public ArrayValue(Array value)
	{
		array = value;
	}

	public override object Value()
	{
		return array;
	}

	public override void SetValue(object value)
	{
		array = (Array)value;
	}
}
