/*
 * Holds text. The value is null when null is assigned, otherwise the argument converted to a
 * string.
 */
using System;

namespace App.Values
{
    public sealed class StringHolder : NativeNumber
    {
        String value;
        #region Methods 

        public override object Value()
        {
            return value;
        }

        public override void SetValue(object value)
        {
            this.value = value is null ? null : System.Convert.ToString(value);
        }

        /// <summary>
        /// May return null.
        /// </summary>
        public override String ToString()
        {
            return value;
        }

        #endregion
    }
}
