/*
 * The other half of UInt32Value: the constructor and the getters that ToStack and
 * ConvertedValue ask of it, all plain unchecked casts.
 */
namespace App.Values;

public sealed partial class UInt32Value
{
	public UInt32Value(uint value)
	{
		number = value;
	}

	public override sbyte ToSByte()
	{
		return (sbyte)number;
	}

	public override ushort ToUInt16()
	{
		return (ushort)number;
	}

	public override int ToInt32()
	{
		// Reinterprets the bits, so 4294967295 becomes -1.
		return (int)number;
	}

	public override long ToInt64()
	{
		return number;
	}

	public override ulong ToUInt64()
	{
		return number;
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
		return number;
	}
}
