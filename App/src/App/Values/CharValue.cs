/*
 * Wraps a char, sets it through Convert.ToChar and widens it to an Int32Value when it is pushed on
 * the evaluation stack.
 */
using System;

namespace App.Values
{
    public sealed class CharValue : RuntimeValue
    {
        private char _value;

        public override TypeCode CalcTypeCode()
        {
            return TypeCode.Char;
        }

        public override object Value()
        {
            return _value;
        }

        public override void SetValue(object value)
        {
            _value = Convert.ToChar(value);
        }

        public override PrimitiveValue ToStack()
        {
            // ToInt32 zero-extends the character code, so the stack always sees a non-negative
            // int.
            return new Int32Value(ToInt32());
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
            return _value;
        }
    }
}
