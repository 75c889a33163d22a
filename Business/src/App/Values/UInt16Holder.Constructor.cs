/*
 * The other half of UInt16Holder: the constructor that sets the held value.
 */
using System;

namespace App.Values
{
    public sealed partial class UInt16Holder
    {
        public UInt16Holder(UInt16 value)
        {
            this.value = value;
        }
    }
}
