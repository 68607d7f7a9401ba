/*
 * XAML converter that maps a value to Visibility by whether its text form is null or empty; the
 * parameter "r" reverses the mapping.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace dalnefen.Toolkit.Uwp
{
    public class IsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null becomes empty text, so null and "" are treated alike.
            var text = value?.ToString() ?? string.Empty;

            if (parameter?.ToString() == "r")
            {
                return string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Collapsed;
            }

            return string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
