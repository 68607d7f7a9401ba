/*
 * Calls each converter's Convert, and ConvertBack where it has one, with sample values and
 * parameters, and checks the result. For the visibility and boolean converters, the parameter r
 * inverts the outcome. FuncConverter.Converters and ApiInformation.PresentContracts are static, so
 * this class shares the AppTests collection and restores the contract version in finally.
 */
using System;
using dalnefen.Toolkit.Uwp;
using dalnefen.Toolkit.Uwp.Converters;
using Windows.Foundation.Metadata;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Xunit;

namespace Toolkit.Tests
{
    [Collection("Platform state")]
    public class ConverterTests
    {
        [Fact]
        public void FuncConverterRoutesByKey()
        {
            // Converters is static, so this key stays registered after the test.
            FuncConverter.Converters["up"] = new SimpleConverter((value, parameter) => $"{value}:{parameter}");
            var converter = new FuncConverter();

            // The parameter splits at underscores: the first part picks the converter and the
            // second is passed on, so up_x_y still gives x.
            Assert.Equal("v:x", converter.Convert("v", typeof(string), "up_x", null));
            Assert.Equal("v:x", converter.Convert("v", typeof(string), "up_x_y", null));
            // With no second part, or with an unregistered key as in down_x, the value comes back
            // unconverted, where the lambda would have given v: here.
            Assert.Equal("v", converter.Convert("v", typeof(string), "up", null));
            Assert.Equal("v", converter.Convert("v", typeof(string), "down_x", null));
        }

        [Fact]
        public void SimpleConverterPassesValueAndParameter()
        {
            var converter = new SimpleConverter((value, parameter) => (int)value + (int)parameter);

            // Value and parameter reach the lambda as given, 2 + 3 = 5, and the language is not
            // passed to it.
            Assert.Equal(5, converter.Convert(2, typeof(int), 3, "en-US"));
        }

        [Fact]
        public void DoubleToPercentage()
        {
            var converter = new DoubleToPercentageConverter { Max = 50 };

            // 37.5 against Max 50 is 0.75, shown as 75 %, while an int such as 12 is not scaled
            // and comes back as its text.
            Assert.Equal("75 %", converter.Convert(37.5, typeof(string), null, null));
            Assert.Equal("12", converter.Convert(12, typeof(string), null, null));
        }

        [Fact]
        public void IsNullOrEmptyToVisibility()
        {
            var converter = new IsNullOrEmptyConverter();

            Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert("", null, null, null));
            // Only null and the empty string count as empty, so 0 is Visible, and the parameter r
            // flips each result.
            Assert.Equal(Visibility.Visible, converter.Convert(0, null, null, null));
            Assert.Equal(Visibility.Visible, converter.Convert(null, null, "r", null));
            Assert.Equal(Visibility.Collapsed, converter.Convert("a", null, "r", null));
        }

        [Fact]
        public void NullToVisibility()
        {
            var converter = new NullToVisiblityConverter();

            Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, null, null));
            // An empty string is treated like null here, while any other object, not just a
            // string, is Visible.
            Assert.Equal(Visibility.Collapsed, converter.Convert("", null, null, null));
            Assert.Equal(Visibility.Visible, converter.Convert("a", null, null, null));
            Assert.Equal(Visibility.Visible, converter.Convert(new object(), null, null, null));
            Assert.Equal(Visibility.Visible, converter.Convert("", null, "r", null));
            Assert.Equal(Visibility.Collapsed, converter.Convert("a", null, "r", null));
            Assert.Equal(Visibility.Visible, converter.Convert(null, null, "r", null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(new object(), null, "r", null));
        }

        [Fact]
        public void VisibilityToBooleanBothWays()
        {
            var converter = new VisiblityToBooleanConverter();

            Assert.Equal(true, converter.Convert(Visibility.Visible, null, null, null));
            Assert.Equal(false, converter.Convert(Visibility.Collapsed, null, null, null));
            // With r, true and Visible are swapped in both directions.
            Assert.Equal(false, converter.Convert(Visibility.Visible, null, "r", null));
            Assert.Equal(Visibility.Visible, converter.ConvertBack(true, null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.ConvertBack(false, null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.ConvertBack(true, null, "r", null));
            Assert.Equal(Visibility.Visible, converter.ConvertBack(false, null, "r", null));
        }

        [Fact]
        public void GlyphOrTextByContract()
        {
            const string contract = "Windows.Foundation.UniversalApiContract";
            var present = ApiInformation.PresentContracts[contract];
            var converter = new _360GlyphConverter();
            try
            {
                // At contract version 6 the converter returns a white Segoe MDL2 Assets FontIcon;
                // at 5 it falls back to the text 360°.
                ApiInformation.PresentContracts[contract] = 6;
                var icon = Assert.IsType<FontIcon>(converter.Convert(null, null, null, null));
                Assert.Equal("Segoe MDL2 Assets", icon.FontFamily.Source);
                Assert.Equal("\uF131", icon.Glyph);
                Assert.Equal(Colors.White, Assert.IsType<SolidColorBrush>(icon.Foreground).Color);

                ApiInformation.PresentContracts[contract] = 5;
                Assert.Equal("360°", converter.Convert(null, null, null, null));
            }
            finally
            {
                ApiInformation.PresentContracts[contract] = present;
            }
        }
    }
}
