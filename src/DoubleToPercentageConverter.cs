/*
 * XAML value converter that shows a double as a whole-number percentage of Max; converting back is
 * not supported.
 */
using System;
using Windows.UI.Xaml.Data;

namespace dalnefen.Toolkit.Uwp
{
    public class DoubleToPercentageConverter : IValueConverter
    {
        public double Max { get; set; }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // For example d = 30 and Max = 120 give "25 %"; the "0" format rounds away all
            // decimals.
            if (value is double d)
                return (d / this.Max * 100).ToString("0") + " %";
                
            // Non-double input is passed through as text; null input gives null.
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
