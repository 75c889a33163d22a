/*
 * Holds a single-precision value. Integer and pointer conversions use unchecked casts that
 * truncate toward zero, so 3.9f gives 3.
 */
using System;
#pragma warning disable CS0675
namespace App.Values
{
    public sealed class SingleHolder : NativeNumber
    {
        Single value;

        #region Methods 
        public override TypeCode CalcTypeCode()
        {
            return TypeCode.Single;
        }

        public override void SetValue(object value)
        {
            // Throws when the argument cannot be converted to Single.
            var result = Convert.ToSingle(value);
            this.value = result;
        }

        public override SByte ToSByte()
        {
            return (SByte)value;
        }

        public override Byte ToByte()
        {
            var val = value;
            return
                (Byte)val;

        }

        public override UInt16 ToUInt16()
        {
            var val = value;
            return (UInt16)val;
        }

        /// <summary>
        /// Widening to double is exact.
        /// </summary>
        public override Double ToDouble()
        {
            return (double)value;
        }

        /// <summary>
        /// Picks a 32-bit or 64-bit cast by process pointer size. Values outside the chosen range
        /// give no exception here.
        /// </summary>
        public override IntPtr ToIntPtr()
        {
            if (IntPtr.Size == 4)
                return new IntPtr(((int)value));
            return new IntPtr(((long)value));
        }

        public override UIntPtr ToUIntPtr()
        {
            if (IntPtr.Size == 4)
                return new UIntPtr((uint)value);
            return new UIntPtr((ulong)value);
        }

        #endregion
    }
}
#pragma  warning restore CS0675
