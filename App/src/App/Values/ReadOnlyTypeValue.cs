/*
 * A variable bound to a Type that refuses writes: both setters throw InvalidOperationException,
 * and Clone binds the same Type again.
 */
using System;
using System.Reflection;

namespace App.Values;

public sealed partial class ReadOnlyTypeValue : Variable
{
	private Type type;

	public override RuntimeValue Clone()
	{
		return new ReadOnlyTypeValue(type);
	}

	public override void SetValue(object value)
	{
		throw new InvalidOperationException();
	}

	public override void SetFieldValue(FieldInfo field, object value)
	{
		throw new InvalidOperationException();
	}
}
