/*
 * Converts a bound string into a radio button's checked state: it is true only when the value
 * equals the ConverterParameter string. Values that are not strings count as null.
 */
using CustomerTradingSystem.Common.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CustomerTradingSystem.Login.Views.Converters
{
    public class RbtnLanguageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string language = value as string;
            string para = parameter as string;
            if (language == para)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning Binding.DoNothing means checking a radio button never writes anything back
            // to the source.
            return Binding.DoNothing;
        }


    }
}
