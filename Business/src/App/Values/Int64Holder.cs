/*
 * Holds a signed 64-bit integer and converts it to other types. Plain conversions are unchecked
 * casts that keep the low bits. Conv_ovf does checked conversions. It handles pointer-sized
 * targets first, then switches on the target's type code. With un set, the value is read as
 * unsigned. A negative value then throws OverflowException for every target except UIntPtr, UInt64
 * and Double, which reinterpret its bits.
 */
using System;

namespace App.Values
{
    public sealed class Int64Holder : NativeNumber
    {
        long value;

        #region  Methods 
        public Int64Holder(long value)
        {
            this.value = value;
        }

        public override TypeCode CalcTypeCode()
        {
            return TypeCode.Int64;
        }

        /// <summary>
        /// Keeps only the low 16 bits, so 65601 (0x10041) gives 'A'.
        /// </summary>
        public override char ToChar()
        {
            return (char)value;
        }

        public override UInt16 ToUInt16()
        {
            return (UInt16)value;
        }

        public override Single ToSingle()
        {
            return value;
        }
        /// <summary>
        /// On a 32-bit process only the low 32 bits are kept, so the value wraps instead of
        /// reaching the IntPtr(long) constructor.
        /// </summary>
        public override IntPtr ToIntPtr()
        {
            if (IntPtr.Size == 4)
                return new IntPtr((int)value);
            return new IntPtr(value);
        }

        public override object Conv_ovf(Type type, bool un)
        {
            #region IntPtr
            if (type == typeof(IntPtr))
            {
                if (un)
                    return new IntPtr(checked((long)(UInt64)value));
                return new IntPtr(value);
            }

            if (type == typeof(UIntPtr))
                return new UIntPtr(un ? (UInt64)value : checked((UInt64)value));
            #endregion

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte: { return un ? checked((SByte)(UInt64)value) : checked((SByte)value); }
                case TypeCode.Int16: { return un ? checked((Int16)(UInt64)value) : checked((Int16)value); }
                case TypeCode.Int32: { return un ? checked((Int32)(UInt64)value) : checked((Int32)value); }
                case TypeCode.Int64: { return un ? checked((Int64)(UInt64)value) : (object)value; }
                case TypeCode.Byte: { return un ? checked((Byte)(UInt64)value) : checked((Byte)value); }
                case TypeCode.UInt16: { return un ? checked((UInt16)(UInt32)value) : checked((UInt16)value); }
                case TypeCode.UInt32: { return un ? checked((UInt32)(UInt64)value) : checked((UInt32)value); }
                case TypeCode.UInt64: { return un ? (UInt64)value : checked((UInt64)value); }
                // With un, -1 becomes about 1.8e19.
                case TypeCode.Double: { return un ? (double)(UInt64)value : (double)value; }
                // Any other target, such as Single, Char or Decimal, throws ArgumentException.
                default: throw new ArgumentException();
            }
        }

        #endregion
    }
}
