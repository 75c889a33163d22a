/*
 * Wraps a string and sets it from any object by converting through Convert.ToString.
 */
using System;

namespace App.Values
{
    public sealed class StringValue : PrimitiveValue
    {
        private string _value;

        public override object Value()
        {
            return _value;
        }

        public override void SetValue(object value)
        {
            string text = null;
            // A null input stays a null reference rather than being passed to Convert.ToString.
            if (value != null)
            {
                text = Convert.ToString(value);
            }

            _value = text;
        }
    }
}
