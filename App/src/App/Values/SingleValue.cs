/*
 * Wraps a float for the interpreter. Plain casts narrow it to integer and pointer types. Conv_ovf
 * instead performs overflow-checked conversion to a requested target type and throws on NaN or on
 * values out of range.
 */
using System;

namespace App.Values
{
    public sealed class SingleValue : PrimitiveValue
    {
        private float _value;

        public SingleValue(float value)
        {
            _value = value;
        }

        public override short ToInt16()
        {
            return (short)_value;
        }

        public override long ToInt64()
        {
            return (long)_value;
        }

        public override byte ToByte()
        {
            return (byte)_value;
        }

        public override nint ToIntPtr()
        {
            long value;
            // Narrowing to int first keeps the value in the range that IntPtr(long) accepts on a
            // 32-bit process.
            if (IntPtr.Size == 4)
            {
                value = (int)_value;
            }
            else
            {
                value = (long)_value;
            }

            return new IntPtr(value);
        }

        public override object Conv_ovf(Type type, bool un)
        {
            // Pointer types are matched by reference before the switch because Type.GetTypeCode
            // reports them as Object.
            if (object.ReferenceEquals(type, typeof(IntPtr)))
            {
                return new IntPtr(checked((long)_value));
            }

            if (object.ReferenceEquals(type, typeof(UIntPtr)))
            {
                return new UIntPtr(checked((ulong)_value));
            }

            TypeCode typeCode = Type.GetTypeCode(type);
            checked
            {
                switch (typeCode)
                {
                    case TypeCode.SByte:
                        // When un is set, the value first passes through a checked uint cast, so
                        // negatives throw even if they fit sbyte. Only 0 through 127 succeed, e.g.
                        // -1.0f overflows.
                        return un ? (sbyte)(uint)_value : (sbyte)_value;
                    case TypeCode.Byte:
                        return (byte)_value;
                    case TypeCode.Int16:
                        return un ? (short)(uint)_value : (short)_value;
                    case TypeCode.UInt16:
                        return (ushort)_value;
                    case TypeCode.Int32:
                        return (int)_value;
                    case TypeCode.UInt32:
                        return (uint)_value;
                    case TypeCode.Int64:
                        return (long)_value;
                    case TypeCode.UInt64:
                        return (ulong)_value;
                    // Any type code not listed here throws ArgumentException.
                    default:
                        throw new ArgumentException();
                }
            }
        }
    }
}
