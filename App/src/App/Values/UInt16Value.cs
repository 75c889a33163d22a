/*
 * Wraps a ushort, reports TypeCode.UInt16 and narrows it to byte-sized types.
 */
using System;

namespace App.Values
{
    public sealed partial class UInt16Value : RuntimeValue
    {
        private ushort _value;

        public override TypeCode CalcTypeCode()
        {
            return TypeCode.UInt16;
        }

        public override RuntimeValue Clone()
        {
            return new UInt16Value(_value);
        }

        public override sbyte ToSByte()
        {
            // Only the low 8 bits survive, e.g. 300 becomes 44 for both the sbyte and byte
            // conversions.
            return (sbyte)_value;
        }

        public override byte ToByte()
        {
            return (byte)_value;
        }

        public override ushort ToUInt16()
        {
            return _value;
        }
    }
}
