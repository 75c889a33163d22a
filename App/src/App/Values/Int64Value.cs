/*
 * Wraps a long for the interpreter and reports it as TypeCode.Int64. Narrowing conversions keep
 * only the low-order bits, and the float conversion can round large magnitudes.
 */
using System;

namespace App.Values
{
    public sealed class Int64Value : PrimitiveValue
    {
        private long _value;

        public Int64Value(long value)
        {
            _value = value;
        }

        public override TypeCode CalcTypeCode()
        {
            return TypeCode.Int64;
        }

        public override sbyte ToSByte()
        {
            return (sbyte)_value;
        }

        public override short ToInt16()
        {
            return (short)_value;
        }

        public override int ToInt32()
        {
            return (int)_value;
        }

        public override long ToInt64()
        {
            return _value;
        }

        public override float ToSingle()
        {
            // Implicit long-to-float conversion rounds beyond 2^24, e.g. 16777217 becomes
            // 16777216.
            return _value;
        }

        public override nuint ToUIntPtr()
        {
            ulong value;
            // On 4-byte platforms, UIntPtr(ulong) throws for values above uint range, so the value
            // is truncated to 32 bits first, e.g. -1 becomes 0xFFFFFFFF.
            if (UIntPtr.Size == 4)
            {
                value = (uint)_value;
            }
            else
            {
                value = (ulong)_value;
            }

            return new UIntPtr(value);
        }
    }
}
