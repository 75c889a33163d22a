/*
 * The other half of UInt16Value: the constructor that sets the held value.
 */
namespace App.Values
{
    public sealed partial class UInt16Value
    {
        public UInt16Value(ushort value)
        {
            _value = value;
        }
    }
}
