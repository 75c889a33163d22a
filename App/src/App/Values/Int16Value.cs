/*
 * Wraps a short, copies itself for cloning and sets itself from objects through Convert.ToInt16.
 */
using System;

namespace App.Values
{
    public sealed partial class Int16Value : RuntimeValue
    {
        private short _value;

        public override RuntimeValue Clone()
        {
            return new Int16Value(_value);
        }

        public override void SetValue(object value)
        {
            // Throws if the object is out of short range or is not convertible.
            _value = Convert.ToInt16(value);
        }
    }
}
