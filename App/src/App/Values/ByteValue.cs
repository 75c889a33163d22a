using System;

namespace App.Values
{
    /// <summary>
    /// Wraps a byte, reports TypeCode.Byte and widens it to an Int32Value for the evaluation stack.
    /// Every conversion except ToSByte is an implicit widening that never changes the value.
    /// </summary>
    public sealed class ByteValue : RuntimeValue
    {
        private byte _value;

        public ByteValue(byte value)
        {
            _value = value;
        }

        public override TypeCode CalcTypeCode()
        {
            return TypeCode.Byte;
        }

        public override object Value()
        {
            return _value;
        }

        public override PrimitiveValue ToStack()
        {
            return new Int32Value(ToInt32());
        }

        public override sbyte ToSByte()
        {
            // Reinterprets the bits as signed, so values above 127 turn negative, e.g. 200 becomes
            // -56.
            return (sbyte)_value;
        }

        public override short ToInt16()
        {
            return _value;
        }

        public override ushort ToUInt16()
        {
            return _value;
        }

        public override int ToInt32()
        {
            return _value;
        }

        public override uint ToUInt32()
        {
            return _value;
        }
    }
}
