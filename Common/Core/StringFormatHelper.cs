/*
 * Reads the balance package's counts in the units the balance texts use: coins as whole
 * coins and area as the stored decimal.
 */
namespace Core
{
    public static class StringFormatHelper
    {
        public static int parseAmount(int amount)
        {
            return amount;
        }

        public static decimal parseArea(decimal area)
        {
            return area;
        }
    }
}
