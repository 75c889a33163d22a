/*
 * Refers to a field of an owning value: Type reports the field's declared type, and SetValue asks
 * the owner to store the field.
 */
using System;
using System.Reflection;

namespace App.Values;

public sealed class FieldValue : Variable
{
	private FieldInfo field;

	private RuntimeValue owner;

	public FieldValue(FieldInfo field, RuntimeValue variable)
	{
		this.field = field;
		owner = variable;
	}

	public override Type Type()
	{
		return field.FieldType;
	}

	public override void SetValue(object value)
	{
		owner.SetFieldValue(field, value);
	}
}
