/*
 * The other half of SByteValue: the constructor that sets the held value.
 */
namespace App.Values
{
    public sealed partial class SByteValue
    {
        public SByteValue(sbyte value)
        {
            _value = value;
        }
    }
}
