/*
 * The other half of UInt64Value: the constructor, the getters ConvertedValue asks of it (plain
 * unchecked casts), and Conv_ovf, which is IlRewriting.UInt64Value's checked conversion of the same
 * number.
 */
using System;

namespace App.Values;

public sealed partial class UInt64Value
{
	public UInt64Value(ulong value)
	{
		number = value;
	}

	public override byte ToByte()
	{
		return (byte)number;
	}

	public override ushort ToUInt16()
	{
		return (ushort)number;
	}

	public override long ToInt64()
	{
		return (long)number;
	}

	public override float ToSingle()
	{
		return number;
	}

	public override double ToDouble()
	{
		return number;
	}

	public override nint ToIntPtr()
	{
		return (nint)number;
	}

	public override nuint ToUIntPtr()
	{
		return (nuint)number;
	}

	public override object Conv_ovf(Type type, bool un)
	{
		return new IlRewriting.UInt64Value(number).Conv_ovf(type, un);
	}
}
