/*
 * Binding converter for texts a view model gives as language keys (e.g. "_CouponCode").
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LanguageResource
{
    public class LangConverter : IValueConverter
    {
        public static readonly LangConverter Instance = new LangConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return LanguageHelper.GetString(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
