/*
 * Wraps an sbyte. Conversions to signed types keep its value, while conversions to unsigned types
 * reinterpret negative values through sign extension.
 */
using System;

namespace App.Values
{
    public sealed partial class SByteValue : RuntimeValue
    {
        private sbyte _value;

        public override TypeCode CalcTypeCode()
        {
            return TypeCode.SByte;
        }

        public override RuntimeValue Clone()
        {
            return new SByteValue(_value);
        }

        public override object Value()
        {
            return _value;
        }

        public override sbyte ToSByte()
        {
            return _value;
        }

        public override byte ToByte()
        {
            // Negative values wrap, e.g. -1 becomes 255.
            return (byte)_value;
        }

        public override short ToInt16()
        {
            return _value;
        }

        public override ushort ToUInt16()
        {
            // Sign-extends before reinterpreting, so -1 becomes 65535.
            return (ushort)_value;
        }

        public override uint ToUInt32()
        {
            // Again sign-extended, so -1 becomes 4294967295.
            return (uint)_value;
        }
    }
}
