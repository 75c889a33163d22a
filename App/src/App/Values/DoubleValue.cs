/*
 * Wraps a double for the interpreter and narrows it to integer and pointer types with plain casts.
 */
using System;

namespace App.Values
{
    public sealed class DoubleValue : PrimitiveValue
    {
        private double _value;

        public DoubleValue(double value)
        {
            _value = value;
        }

        public override short ToInt16()
        {
            return (short)_value;
        }

        public override ushort ToUInt16()
        {
            return (ushort)_value;
        }

        public override ulong ToUInt64()
        {
            return (ulong)_value;
        }

        public override nuint ToUIntPtr()
        {
            ulong value;
            // On a 32-bit process the value is cut to uint first, because UIntPtr(ulong) would
            // throw above that range.
            if (IntPtr.Size == 4)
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
