/*
 * Root of the App.Values stack values (the Business copies name it ConvertibleValue). Every member
 * is virtual with a body, so a value overrides only what its kind supports. Clone copies the
 * holder's fields, so a held object is shared, and SetFieldValue writes the field on the held
 * object; any other member a value does not override throws NotSupportedException. It has no
 * Type member: the values call Type.GetTypeCode unqualified.
 */
using System;
using System.Reflection;

namespace App.Values;

public abstract class RuntimeValue
{
	public virtual TypeCode CalcTypeCode()
	{
		throw new NotSupportedException();
	}

	public virtual RuntimeValue Clone()
	{
		// A shallow copy: the new holder has the same fields, so an object it holds is shared.
		return (RuntimeValue)MemberwiseClone();
	}

	public virtual object Value()
	{
		throw new NotSupportedException();
	}

	public virtual void SetValue(object value)
	{
		throw new NotSupportedException();
	}

	public virtual void SetFieldValue(FieldInfo field, object value)
	{
		// Changes the held object in place.
		field.SetValue(Value(), value);
	}

	public virtual PrimitiveValue ToStack()
	{
		throw new NotSupportedException();
	}

	public virtual bool ToBoolean()
	{
		throw new NotSupportedException();
	}

	public virtual char ToChar()
	{
		throw new NotSupportedException();
	}

	public virtual sbyte ToSByte()
	{
		throw new NotSupportedException();
	}

	public virtual byte ToByte()
	{
		throw new NotSupportedException();
	}

	public virtual short ToInt16()
	{
		throw new NotSupportedException();
	}

	public virtual ushort ToUInt16()
	{
		throw new NotSupportedException();
	}

	public virtual int ToInt32()
	{
		throw new NotSupportedException();
	}

	public virtual uint ToUInt32()
	{
		throw new NotSupportedException();
	}

	public virtual long ToInt64()
	{
		throw new NotSupportedException();
	}

	public virtual ulong ToUInt64()
	{
		throw new NotSupportedException();
	}

	public virtual float ToSingle()
	{
		throw new NotSupportedException();
	}

	public virtual double ToDouble()
	{
		throw new NotSupportedException();
	}

	public virtual IntPtr ToIntPtr()
	{
		throw new NotSupportedException();
	}

	public virtual UIntPtr ToUIntPtr()
	{
		throw new NotSupportedException();
	}

	public virtual object Conv_ovf(Type type, bool un)
	{
		throw new NotSupportedException();
	}
}
