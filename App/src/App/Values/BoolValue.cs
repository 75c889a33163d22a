/*
 * Wraps a single bool value, set once by the constructor.
 */
namespace App.Values
{
    public sealed class BoolValue : RuntimeValue
    {
        private bool _value;

        public BoolValue(bool value)
        {
            _value = value;
        }
    }
}
