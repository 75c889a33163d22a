/*
 * Wraps any object reference as a stack value of TypeCode.Object, and Clone copies only the
 * reference, so both holders share one object.
 */
using System;

namespace App.Values;

public sealed class ObjectValue : PrimitiveValue
{
	private object content;

	public ObjectValue(object value)
	{
		content = value;
	}

	public override TypeCode CalcTypeCode()
	{
		return TypeCode.Object;
	}

	public override RuntimeValue Clone()
	{
		return new ObjectValue(content);
	}

	public override object Value()
	{
		return content;
	}

	public override void SetValue(object value)
	{
		content = value;
	}
}
