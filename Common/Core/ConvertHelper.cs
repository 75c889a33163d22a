/*
 * Value conversions shared by the entities.
 */
namespace Core
{
    public static class ConvertHelper
    {
        /// <summary>
        /// The value as text, or an empty string for null.
        /// </summary>
        public static string NullToEmpty(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
