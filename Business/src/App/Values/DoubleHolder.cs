/*
 * Holds a double-precision value. Integer and pointer conversions use unchecked casts that drop
 * the fraction toward zero. For example, -2.7 becomes -2, and out-of-range results are
 * unspecified.
 */
using System;

namespace App.Values
{
    public sealed class DoubleHolder : NativeNumber
    {
        Double value;

        #region Methods 

        public DoubleHolder(double value)
        {
            this.value = value;
        }

        public override object Value()
        {
            // Boxes the double, so callers receive a new object holding a copy.
            object value = this.value;
            return value;
        }

        public override bool ToBoolean()
        {
            var value = this.value;
            // True for any nonzero value, NaN included.
            return Convert.ToBoolean(value);

        }

        public override SByte ToSByte()
        {
            double init = this.value;

            return (SByte)init;

        }

        public override Int16 ToInt16()
        {
            double flag = value;

            return (Int16)flag;
        }

        public override Int64 ToInt64()
        {
            var value = this.value;
            return (Int64)value;

        }

        public override UInt32 ToUInt32()
        {
            var value = this.value;
            uint result = (uint)value;

            return result;

        }

        public override UInt64 ToUInt64()
        {
            double value = this.value;

            // Negative inputs have no defined unsigned result under this unchecked cast.
            return (UInt64)value;
        }

        public override Double ToDouble()
        {
            return value;
        }

        /// <summary>
        /// On a 32-bit process the cast goes to int, so the pointer holds only the 32-bit
        /// truncation.
        /// </summary>
        public override IntPtr ToIntPtr()
        {
            if (IntPtr.Size == 4)
            {
                return
                    new IntPtr((int)value);

            }
            return new IntPtr((long)value);
        }

        public override UIntPtr ToUIntPtr()
        {
            if (IntPtr.Size == 4)
            {
                return new UIntPtr((uint)value);
            }
            return
                new UIntPtr((ulong)value);
        }

        #endregion
    }
}
