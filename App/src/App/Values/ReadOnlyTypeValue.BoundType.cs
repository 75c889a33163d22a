/*
 * The other half of ReadOnlyTypeValue: the constructor that binds the Type, and Type, which
 * reports it.
 */
using System;

namespace App.Values;

public sealed partial class ReadOnlyTypeValue
{
	public ReadOnlyTypeValue(Type type)
	{
		this.type = type;
	}

	public override Type Type()
	{
		return type;
	}
}
