/*
 * Dispatches a binding to a converter registered under a key in the shared static registry, with
 * the key and the inner parameter packed into one underscore-joined parameter.
 */
using System;
using System.Collections.Concurrent;
using Windows.UI.Xaml.Data;

namespace dalnefen.Toolkit.Uwp.Converters
{
    public class FuncConverter : IValueConverter
    {
        public static ConcurrentDictionary<string, IValueConverter> Converters = new ConcurrentDictionary<string, IValueConverter>();

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var str = parameter?.ToString();
            if (!string.IsNullOrEmpty(str) && str.Contains("_"))
            {
                // Only the first two segments are used, so "fmt_a_b" gives key "fmt" and inner
                // parameter "a"; a parameter with no underscore, or a key not in the registry,
                // returns the value unchanged.
                var parameters = str.Split("_");
                var key = parameters[0];
                var converterParameter = parameters[1];

                if (Converters.TryGetValue(key ?? string.Empty, out var converter))
                {
                    return converter.Convert(value, targetType, converterParameter, language);
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
