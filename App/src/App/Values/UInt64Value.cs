/*
 * Holds an unsigned 64-bit number, and the narrowing getters cast it directly, so outside a
 * checked context its high bits are dropped.
 */
namespace App.Values;

public sealed partial class UInt64Value : RuntimeValue
{
	private ulong number;

	public override RuntimeValue Clone()
	{
		return new UInt64Value(number);
	}

	public override sbyte ToSByte()
	{
		return (sbyte)number;
	}

	public override short ToInt16()
	{
		return (short)number;
	}

	public override uint ToUInt32()
	{
		return (uint)number;
	}

	public override ulong ToUInt64()
	{
		return number;
	}
}
