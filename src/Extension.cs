/*
 * Extension methods that turn a hex code point into a character, look up app resource strings,
 * render a XAML element to a SoftwareBitmap, run OCR over a bitmap and put text on the clipboard.
 * The output of ToSoftwareBitmapAsync can be passed to ExtractTextAsync. The regex and the
 * resource loader are static instances shared by every call.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Resources;
using Windows.Graphics.Imaging;
using Windows.Media.Ocr;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Imaging;

namespace dalnefen.Toolkit.Uwp
{
    public static class Extension
    {
        static Regex rx = new Regex(@"\\[uU]([0-9A-Fa-f]{4})");
        /// <summary>
        /// Char converter.
        /// </summary>
        /// <remarks>
        /// For example input "9FB5" will output "龵"
        /// </remarks>
        /// <param name="literal">Unicode string, such as 9FB5</param>
        public static string ToUnicode(this string literal)
        {
            return rx.Replace("\\u" + literal, match => ((char)int.Parse(match.Value.Substring(2), System.Globalization.NumberStyles.HexNumber)).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        private static readonly ResourceLoader RL = new ResourceLoader();
        public static string Translate(this string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            try
            {
                var str = RL.GetString(key);

                // A missing resource falls back to the key itself, while a lookup that throws
                // gives an empty string.
                return string.IsNullOrEmpty(str) ? key : str;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        public static async Task<string> ExtractTextAsync(this SoftwareBitmap bitmap)
        {
            // TryCreateFromUserProfileLanguages returns null when none of the user's languages are
            // supported, in which case there is no text to give.
            var engine = OcrEngine.TryCreateFromUserProfileLanguages();
            if (engine == null)
                return string.Empty;
            var ret = await engine.RecognizeAsync(bitmap);
            return ret.Text;
        }
        public static async Task<SoftwareBitmap> ToSoftwareBitmapAsync(this UIElement element)
        {
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap();
            await renderTargetBitmap.RenderAsync(element);
            var pixelBuffer = await renderTargetBitmap.GetPixelsAsync();

            // The pixels come back as BGRA8 at the rendered pixel size, so the bitmap is created
            // with that format and size to match the buffer it copies.
            var softwareBitmap = new SoftwareBitmap(BitmapPixelFormat.Bgra8, renderTargetBitmap.PixelWidth, renderTargetBitmap.PixelHeight, BitmapAlphaMode.Ignore);
            softwareBitmap.CopyFromBuffer(pixelBuffer);
            return softwareBitmap;
        }
        public static void SetClipboard(this string text)
        {
            var package = new DataPackage();
            package.SetText(text);
            Clipboard.SetContent(package);
        }        
    }
}
