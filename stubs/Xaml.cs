// Stand-in for the Windows platform's XAML types (Windows.UI, Windows.UI.Xaml): no UI; a render gives a blank bitmap.
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI.Xaml;

namespace Windows.UI
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
    }

    public static class Colors
    {
        public static Color White => new Color { A = 255, R = 255, G = 255, B = 255 };
    }
}

namespace Windows.UI.Xaml
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement
    {
        /// <summary>
        /// Width and Height sit on UIElement here; on the platform they belong to FrameworkElement.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }
}

namespace Windows.UI.Xaml.Media
{
    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}

namespace Windows.UI.Xaml.Controls
{
    /// <summary>
    /// Derives straight from UIElement here, while the platform's FontIcon comes from IconElement.
    /// </summary>
    public class FontIcon : UIElement
    {
        public Media.FontFamily FontFamily { get; set; }
        public string Glyph { get; set; }
        public Media.Brush Foreground { get; set; }
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    /// <summary>
    /// No renderer: a render takes the element's size, and its pixels are blank.
    /// </summary>
    public class RenderTargetBitmap
    {
        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }

        public IAsyncAction RenderAsync(UIElement element)
        {
            PixelWidth = (int)element.Width;
            PixelHeight = (int)element.Height;
            return Task.CompletedTask.AsAsyncAction();
        }

        public IAsyncOperation<IBuffer> GetPixelsAsync()
        {
            IBuffer pixels = new Storage.Streams.Buffer((uint)(PixelWidth * PixelHeight * 4));
            pixels.Length = pixels.Capacity;
            return Task.FromResult(pixels).AsAsyncOperation();
        }
    }
}
