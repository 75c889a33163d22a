/*
 * Holds a boolean, which is set only through the constructor shown here.
 */
namespace App.Values
{
    public sealed class BooleanHolder : ConvertibleValue
    {
        bool value;

        #region Methods 

        public BooleanHolder(bool value)
        {
            var value0 = value;
            this.value = value0;
        }
        #endregion
    }
}
