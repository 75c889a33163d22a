/*
 * Keeps a value and a target type and passes every numeric getter and Conv_ovf on to an inner
 * RuntimeValue. That inner value is built once, by FromBoxedPointer, in the constructor. The type
 * code it reports depends only on the pointer size of the process.
 */
using System;

namespace App.Values;

public sealed partial class ConvertedValue : PrimitiveValue
{
	private object source;

	private Type targetType;

	private RuntimeValue inner;

	public ConvertedValue(object value, Type type)
	{
		source = value;
		targetType = type;
		inner = FromBoxedPointer(value);
	}

	public override TypeCode CalcTypeCode()
	{
		// A 4-byte IntPtr means a 32-bit process, so it reports UInt32 there and UInt64 otherwise.
		if (IntPtr.Size == 4)
		{
			return TypeCode.UInt32;
		}
		return TypeCode.UInt64;
	}

	public override sbyte ToSByte()
	{
		return inner.ToSByte();
	}

	public override short ToInt16()
	{
		return inner.ToInt16();
	}

	public override long ToInt64()
	{
		return inner.ToInt64();
	}

	public override byte ToByte()
	{
		return inner.ToByte();
	}

	public override ushort ToUInt16()
	{
		return inner.ToUInt16();
	}

	public override uint ToUInt32()
	{
		return inner.ToUInt32();
	}

	public override ulong ToUInt64()
	{
		return inner.ToUInt64();
	}

	public override float ToSingle()
	{
		return inner.ToSingle();
	}

	public override double ToDouble()
	{
		return inner.ToDouble();
	}

	public override IntPtr ToIntPtr()
	{
		return inner.ToIntPtr();
	}

	public override UIntPtr ToUIntPtr()
	{
		return inner.ToUIntPtr();
	}

	/// <summary>
	/// The check uses the type passed in, not the stored targetType.
	/// </summary>
	public override object Conv_ovf(Type type, bool un)
	{
		return inner.Conv_ovf(type, un);
	}
}
