/*
 * Adapts a two-argument delegate into a one-way XAML converter: Convert hands only the value and
 * parameter to the delegate, ignoring target type and language, and ConvertBack throws.
 */
using System;
using Windows.UI.Xaml.Data;

namespace dalnefen.Toolkit.Uwp.Converters
{
    public class SimpleConverter : IValueConverter
    {
        private Func<object, object, object> _func;
        public SimpleConverter(Func<object, object, object> func)
        {
            _func = func;
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return _func(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
