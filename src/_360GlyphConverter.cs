/*
 * XAML converter that ignores its input and returns content for a 360-degree indicator. It returns
 * a white icon-font glyph when UniversalApiContract version 6 is present, and the plain text
 * "360°" otherwise.
 */
using System;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace dalnefen.Toolkit.Uwp
{
    public class _360GlyphConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (!AppInfo.ApiContractNumberPresent(6))
            {
                return "360°";
            }

            
            // A new FontIcon is built on each call, because a XAML element can have only one
            // parent in the visual tree.
            var glyph = new FontIcon()
            {
                FontFamily = new FontFamily("Segoe MDL2 Assets"),
                Glyph = "F131".ToUnicode(),
                Foreground = new SolidColorBrush(Colors.White),
            };

            return glyph;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
