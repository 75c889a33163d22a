/*
 * The other half of Int16Holder: the constructor that sets the held value.
 */
namespace App.Values
{
    public sealed partial class Int16Holder
    {
        public Int16Holder(short value)
        {
            this.value = value;
        }
    }
}
