// Stand-in for the Windows platform's bitmaps and text recognition (Windows.Graphics.Imaging, Windows.Media.Ocr), recognising with RapidOcrNet.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using RapidOcrNet;
using SkiaSharp;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public enum BitmapPixelFormat
    {
        Bgra8 = 87
    }

    public enum BitmapAlphaMode
    {
        Ignore = 2
    }

    /// <summary>
    /// Pixels kept in a byte array, 4 bytes a pixel.
    /// </summary>
    public class SoftwareBitmap
    {
        internal readonly byte[] Pixels;

        /// <summary>
        /// The alpha argument is not stored, unlike the platform, which exposes it as
        /// BitmapAlphaMode.
        /// </summary>
        public SoftwareBitmap(BitmapPixelFormat format, int width, int height, BitmapAlphaMode alpha)
        {
            BitmapPixelFormat = format;
            PixelWidth = width;
            PixelHeight = height;
            Pixels = new byte[width * height * 4];
        }

        public BitmapPixelFormat BitmapPixelFormat { get; }
        public int PixelWidth { get; }
        public int PixelHeight { get; }

        public void CopyFromBuffer(IBuffer buffer)
        {
            var bytes = buffer.ToArray();
            Array.Copy(bytes, Pixels, Math.Min(bytes.Length, Pixels.Length));
        }
    }
}

namespace Windows.Media.Ocr
{
    public class OcrResult
    {
        internal OcrResult(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// Recognises with RapidOcrNet's bundled PP-OCRv5 latin models, loaded once from models/v5 in the app's folder.
    /// </summary>
    public class OcrEngine
    {
        private static readonly Lazy<RapidOcr> Recognizer = new Lazy<RapidOcr>(() =>
        {
            var models = global::System.IO.Path.Combine(AppContext.BaseDirectory, "models", "v5") + global::System.IO.Path.DirectorySeparatorChar;
            var ocr = new RapidOcr();
            ocr.InitModels(detPath: models + "ch_PP-OCRv5_mobile_det.onnx", clsPath: models + "ch_PP-LCNet_x0_25_textline_ori_cls_mobile.onnx",
                recPath: models + "latin_PP-OCRv5_rec_mobile_infer.onnx", keysPath: models + "ppocrv5_latin_dict.txt");
            return ocr;
        });

        /// <summary>
        /// Always returns an engine, unlike the platform, which gives null when no profile language
        /// is supported for recognition.
        /// </summary>
        public static OcrEngine TryCreateFromUserProfileLanguages() => new OcrEngine();

        public IAsyncOperation<OcrResult> RecognizeAsync(SoftwareBitmap bitmap) => Task.Run(() => Recognize(bitmap)).AsAsyncOperation();

        private static OcrResult Recognize(SoftwareBitmap bitmap)
        {
            using var image = new SKBitmap(new SKImageInfo(bitmap.PixelWidth, bitmap.PixelHeight, SKColorType.Bgra8888, SKAlphaType.Opaque));
            Marshal.Copy(bitmap.Pixels, 0, image.GetPixels(), bitmap.Pixels.Length);
            lock (Recognizer)
            {
                var lines = Recognizer.Value.Detect(image, RapidOcrOptions.Default).TextBlocks.Select(block => block.Text);
                return new OcrResult(string.Join(" ", lines));
            }
        }
    }
}
