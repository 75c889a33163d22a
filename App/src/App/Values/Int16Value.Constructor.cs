/*
 * The other half of Int16Value: the constructor that sets the held value.
 */
namespace App.Values
{
    public sealed partial class Int16Value
    {
        public Int16Value(short value)
        {
            _value = value;
        }
    }
}
