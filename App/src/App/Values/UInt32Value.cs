/*
 * Holds an unsigned 32-bit number for the interpreter. The narrow getters use plain casts, while
 * Conv_ovf uses overflow-checked casts. Conv_ovf first tests the target against the native integer
 * types and then switches on its TypeCode. ToStack turns the number into an Int32Value for the
 * evaluation stack.
 */
using System;

namespace App.Values;

public sealed partial class UInt32Value : RuntimeValue
{
	private uint number;

	public override RuntimeValue Clone()
	{
		return new UInt32Value(number);
	}

	public override PrimitiveValue ToStack()
	{
		return new Int32Value(ToInt32());
	}

	public override byte ToByte()
	{
		return (byte)number;
	}

	public override short ToInt16()
	{
		return (short)number;
	}

	public override uint ToUInt32()
	{
		return number;
	}

	public override object Conv_ovf(Type type, bool un)
	{
		if (type == typeof(nint))
		{
			// In a 64-bit process every uint fits, so the number widens to long with no check.
			if (IntPtr.Size != 4)
			{
				return new IntPtr(un ? ((long)number) : ((long)number));
			}
			// When un is set, a number above int.MaxValue throws OverflowException; for example,
			// 3000000000 throws, while 5 passes unchanged.
			int converted = un ? checked((int)number) : (int)number;
			return new IntPtr(converted);
		}
		if (type == typeof(nuint))
		{
			return new UIntPtr(un ? number : number);
		}
		switch (Type.GetTypeCode(type))
		{
		case TypeCode.SByte:
			return un ? checked((sbyte)number) : checked((sbyte)number);
		case TypeCode.Int16:
			return un ? checked((short)number) : checked((short)number);
		case TypeCode.Int32:
			return un ? checked((int)number) : checked((int)number);
		case TypeCode.Int64:
			return (long)(un ? ((ulong)number) : ((ulong)number));
		case TypeCode.Byte:
			return un ? checked((byte)number) : checked((byte)number);
		case TypeCode.UInt16:
			return un ? checked((ushort)number) : checked((ushort)number);
		case TypeCode.UInt32:
			return un ? number : number;
		case TypeCode.UInt64:
			return un ? (ulong)number : (ulong)number;
		case TypeCode.Double:
			return un ? (double)number : (double)number;
		// Any other target, Single for example, is rejected with ArgumentException.
		default:
			throw new ArgumentException();
		}
	}
}
