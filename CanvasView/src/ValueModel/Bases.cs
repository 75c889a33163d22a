/*
 * The types ValueModel.cs builds on. StackValue is the root of the values: every member is
 * virtual with a body, Clone copies the holder's fields, and any other member a value does not
 * override throws NotSupportedException. EnumValueBase, the base of EnumValue, gives it
 * ToIntegerValue, which keeps an enum as an IntegerValue of the enum's underlying type;
 * PointerValueBase is the base of PointerValue. The remaining types only give fields and bases in
 * ValueModel.cs their type, and namespace e is the one its using directive names; nothing in them
 * is read.
 */
using System;

namespace e
{
}

namespace ValueModel
{
	public abstract class StackValue
	{
		public virtual StackValue Clone()
		{
			// A shallow copy: the new holder has the same fields, so an object it holds is shared.
			return (StackValue)MemberwiseClone();
		}

		public virtual StackValue ToUnsigned()
		{
			throw new NotSupportedException();
		}

		public virtual TypeCode CalcTypeCode()
		{
			throw new NotSupportedException();
		}

		public virtual object Value()
		{
			throw new NotSupportedException();
		}

		public virtual void SetValue(object value)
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

		public virtual double ToDouble()
		{
			throw new NotSupportedException();
		}

		public virtual IntPtr ToIntPtr()
		{
			throw new NotSupportedException();
		}
	}
	public abstract class EnumValueBase : StackValue
	{
		/// <summary>
		/// The type code comes from the enum's underlying type. Signed values keep their bits
		/// sign-extended to 64, unsigned ones zero-extended.
		/// </summary>
		protected static StackValue ToIntegerValue(Enum value)
		{
			TypeCode code = Type.GetTypeCode(Enum.GetUnderlyingType(value.GetType()));
			switch (code)
			{
			case TypeCode.SByte:
			case TypeCode.Int16:
			case TypeCode.Int32:
			case TypeCode.Int64:
				return new IntegerValue(code, (ulong)Convert.ToInt64(value));
			default:
				return new IntegerValue(code, Convert.ToUInt64(value));
			}
		}
	}
	public abstract class PointerValueBase : StackValue
	{
	}
	/// <summary>
	/// Holds an integer as its 64 bits and the TypeCode of its type. The getters are plain
	/// unchecked casts of those bits.
	/// </summary>
	public sealed class IntegerValue : StackValue
	{
		private TypeCode code;

		private ulong bits;

		public IntegerValue(TypeCode code, ulong bits)
		{
			this.code = code;
			this.bits = bits;
		}

		public override TypeCode CalcTypeCode()
		{
			return code;
		}

		/// <summary>
		/// A signed value becomes the unsigned type of the same width with the same low bits, so
		/// an sbyte -1 becomes the byte 255. An unsigned value is returned as it is.
		/// </summary>
		public override StackValue ToUnsigned()
		{
			switch (code)
			{
			case TypeCode.SByte:
				return new IntegerValue(TypeCode.Byte, (byte)bits);
			case TypeCode.Int16:
				return new IntegerValue(TypeCode.UInt16, (ushort)bits);
			case TypeCode.Int32:
				return new IntegerValue(TypeCode.UInt32, (uint)bits);
			case TypeCode.Int64:
				return new IntegerValue(TypeCode.UInt64, bits);
			default:
				return this;
			}
		}

		public override short ToInt16()
		{
			return (short)bits;
		}

		public override int ToInt32()
		{
			return (int)bits;
		}

		public override long ToInt64()
		{
			return (long)bits;
		}

		public override ulong ToUInt64()
		{
			return bits;
		}

		public override double ToDouble()
		{
			if (code == TypeCode.SByte || code == TypeCode.Int16 || code == TypeCode.Int32
				|| code == TypeCode.Int64)
			{
				return (long)bits;
			}
			return bits;
		}
	}
	public abstract class ka
	{
	}
	internal class na
	{
	}
	internal class lj
	{
	}
	internal class lw
	{
	}
	internal struct lm
	{
	}
	internal interface ii<T>
	{
	}
}
