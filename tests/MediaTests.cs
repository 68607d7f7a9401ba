/*
 * Tests for the toolkit's bitmap text extraction, element rendering and encoding profile tables.
 * Text images are drawn with SkiaSharp from the built-in pixel font, so recognition input does not
 * depend on installed fonts. The profile test checks that each named factory builds a profile
 * whose container subtype matches its key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using dalnefen.Toolkit.Uwp;
using dalnefen.Toolkit.Uwp.Transcoder;
using SkiaSharp;
using Windows.Graphics.Imaging;
using Windows.Media.MediaProperties;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Toolkit.Tests
{
    public class MediaTests
    {
        // A 5 x 7 pixel font, so the text needs no installed font; each row of a glyph is five pixels.
        private static readonly Dictionary<char, string> Glyphs = new Dictionary<char, string>
        {
            ['I'] = "01110 00100 00100 00100 00100 00100 01110",
            ['N'] = "10001 11001 10101 10011 10001 10001 10001",
            ['V'] = "10001 10001 10001 10001 10001 01010 00100",
            ['O'] = "01110 10001 10001 10001 10001 10001 01110",
            ['C'] = "01110 10001 10000 10000 10000 10001 01110",
            ['E'] = "11111 10000 10000 11110 10000 10000 11111",
            ['2'] = "01110 10001 00001 00010 00100 01000 11111",
            ['9'] = "01110 10001 10001 01111 00001 00010 01100",
            ['3'] = "11111 00010 00100 00010 00001 10001 01110",
            ['1'] = "00100 01100 00100 00100 00100 00100 01110",
            [' '] = "00000 00000 00000 00000 00000 00000 00000",
        };

        /// <summary>
        /// Lays each character on a grid of six cells, five glyph columns plus one blank gap, each
        /// cell scale pixels square, inside a margin on every side. For "INVOICE 2931" that gives
        /// 12 * 6 * 4 + 40 = 328 by 7 * 4 + 40 = 68 pixels. A character missing from Glyphs makes
        /// the lookup throw.
        /// </summary>
        private static SoftwareBitmap Draw(string text)
        {
            const int scale = 4, margin = 20;
            using var image = new SKBitmap(new SKImageInfo(text.Length * 6 * scale + 2 * margin, 7 * scale + 2 * margin, SKColorType.Bgra8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(image))
            using (var ink = new SKPaint { Color = SKColors.Black })
            {
                // Clearing to opaque white first leaves every pixel fully opaque, so marking alpha
                // as ignored in the SoftwareBitmap loses nothing.
                canvas.Clear(SKColors.White);
                for (var i = 0; i < text.Length; i++)
                {
                    var rows = Glyphs[text[i]].Split(' ');
                    for (var y = 0; y < 7; y++)
                        for (var x = 0; x < 5; x++)
                            if (rows[y][x] == '1')
                                canvas.DrawRect(margin + (i * 6 + x) * scale, margin + y * scale, scale, scale, ink);
                }
            }
            // Both bitmaps use BGRA byte order, so the Skia pixel bytes are copied across
            // unchanged.
            var bitmap = new SoftwareBitmap(BitmapPixelFormat.Bgra8, image.Width, image.Height, BitmapAlphaMode.Ignore);
            bitmap.CopyFromBuffer(image.Bytes.AsBuffer());
            return bitmap;
        }

        [Fact]
        public async Task ExtractTextReadsTheBitmap()
        {
            Assert.Equal("INVOICE 2931", await Draw("INVOICE 2931").ExtractTextAsync());
            // A string of spaces draws only white, and recognizing a blank image is expected to
            // give an empty string.
            Assert.Equal(string.Empty, await Draw("   ").ExtractTextAsync());
        }

        [Fact]
        public async Task RenderGivesBitmapOfElementSize()
        {
            var bitmap = await new FontIcon { Width = 32, Height = 16 }.ToSoftwareBitmapAsync();

            Assert.Equal(32, bitmap.PixelWidth);
            Assert.Equal(16, bitmap.PixelHeight);
            Assert.Equal(BitmapPixelFormat.Bgra8, bitmap.BitmapPixelFormat);
        }

        [Fact]
        public void ProfilesCreateTheirOwnFormat()
        {
            var profile = new Profile();
            var audio = profile.InBuiltAudioProfiles;
            var video = profile.InBuiltVideoProfiles;

            Assert.Equal(new[] { "alac", "flac", "m4a", "mp3", "wav", "wma" }, audio.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "avi", "hevc", "mp4", "wmv" }, video.Keys.OrderBy(k => k));
            foreach (var (name, create) in audio)
                Assert.Equal(name, create(profile.InBuiltAudioEncodingQualities["High"]).Container.Subtype.ToLower());
            foreach (var (name, create) in video)
                Assert.Equal(name, create(profile.InBuiltVideoEncodingQualities["HD720p"]).Container.Subtype.ToLower());
            // A quality value outside the enum's named members makes the factories return null
            // instead of a profile.
            Assert.Null(audio["mp3"]((AudioEncodingQuality)99));
            Assert.Null(video["mp4"]((VideoEncodingQuality)99));
            Assert.Equal("mp3", ProfileEx.Create("CreateMp3"));
        }
    }
}
