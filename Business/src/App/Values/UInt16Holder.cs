/*
 * Holds an unsigned 16-bit integer. Narrowing to signed types reinterprets the high bit.
 */
using System;

namespace App.Values
{
    public sealed partial class UInt16Holder : ConvertibleValue
    {
        UInt16 value;

        public override ConvertibleValue Clone()
        {
            return new UInt16Holder(value);
        }

        #region Methods 

        public override object Value()
        {
            object object0 = value;
            return object0;
        }
        public override SByte ToSByte()
        {
            // Keeps the low 8 bits: 200 gives -56.
            return (SByte)value;
        }

        public override Int16 ToInt16()
        {
            // 65535 wraps to -1.
            return (Int16)value;
        }

        public override Int32 ToInt32()
        {
            return value;
        }

        #endregion
    }
}
