/*
 * Holds a 16-bit signed integer. Unchecked casts sign-extend or keep low bits.
 */
using System;

namespace App.Values
{
    public sealed partial class Int16Holder : ConvertibleValue
    {
        short value;
        #region Methods 
        public override ConvertibleValue Clone()
        {
            return new Int16Holder(value);
        }

        public override object Value()
        {
            return value;
        }

        public override void SetValue(object value)
        {
            // Null becomes 0. Other values go through Convert, which throws on overflow.
            var short0 = value is null ? (short )0 : Convert.ToInt16(value);
            this.value = short0;
        }
        public override Byte ToByte()
        {
            // Keeps the low 8 bits: 300 gives 44.
            return (Byte)value;
        }

        public override Int16 ToInt16()
        {
            return value;
        }

        public override UInt32 ToUInt32()
        {
            var int0 = value;
            // Sign-extends, so -1 gives 4294967295.
            return (UInt32)int0;
        }

        #endregion
    }
}
