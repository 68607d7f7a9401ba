/*
 * Converts Visibility to bool for two-way bindings, with true meaning Visible; a converter
 * parameter of "r" inverts both directions.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace dalnefen.Toolkit.Uwp
{
    public class VisiblityToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (parameter?.ToString() == "r")
            {
                // The value must be a boxed Visibility, or the cast fails; in reverse mode
                // Collapsed gives true.
                return (Visibility)value != Visibility.Visible;
            }

            return (Visibility)value == Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            if (parameter?.ToString() == "r")
            {
                // Reversed: true maps to Collapsed and false to Visible.
                return (bool)value ? Visibility.Collapsed : Visibility.Visible;
            }

            // The value must be a boxed bool; false gives Collapsed.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
