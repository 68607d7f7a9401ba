/*
 * XAML converter that shows an element when the value is non-null, or for strings non-empty, and
 * collapses it otherwise; the parameter "r" inverts the result.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace dalnefen.Toolkit.Uwp
{
    public class NullToVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (parameter?.ToString() == "r")
            {
                if (value is string t)
                {
                    return !string.IsNullOrEmpty(t) ? Visibility.Collapsed : Visibility.Visible;
                }

                return value != null ? Visibility.Collapsed : Visibility.Visible;
            }

            // Strings are tested for emptiness, so "" collapses just like null, while other types
            // such as empty collections count as present.
            if (value is string t2)
            {
                return string.IsNullOrEmpty(t2) ? Visibility.Collapsed : Visibility.Visible;
            }

            return value != null ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
