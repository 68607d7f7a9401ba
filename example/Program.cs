/*
 * Runs the toolkit once and prints what it gets. It registers a converter under the key upper,
 * which FuncConverter picks out of the upper_! parameter, so hello is printed as HELLO!. It then
 * prints the AppInfo values and a translated string. Next it writes 8 bytes to an in-memory file,
 * reads them back and closes the file. Last, it lists the built-in video profile names in sorted
 * order.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using dalnefen.Toolkit.Uwp;
using dalnefen.Toolkit.Uwp.Converters;
using dalnefen.Toolkit.Uwp.Transcoder;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Example
{
    public static class Program
    {
        public static async Task Main()
        {
            FuncConverter.Converters["upper"] = new SimpleConverter((value, parameter) => $"{value}".ToUpper() + parameter);
            Console.WriteLine($"FuncConverter: {new FuncConverter().Convert("hello", typeof(string), "upper_!", "en-US")}");
            Console.WriteLine($"IsNullOrEmptyConverter(\"\"): {new IsNullOrEmptyConverter().Convert("", null, null, null)}");

            Console.WriteLine($"Device family: {AppInfo.CurrentDeviceFamily}");
            Console.WriteLine($"OS version: {AppInfo.OSVersion}");
            Console.WriteLine($"Package version: {AppInfo.PackageVersion}");
            Console.WriteLine($"Translate: {"Greeting".Translate()}");

            var file = new NeedCloseMemoryStorageFile("clip.mp4");
            var stream = await file.OpenAsync(FileAccessMode.ReadWrite);
            await stream.WriteAsync(new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 }.AsBuffer());
            // The write leaves the position just after the 8 bytes, so without this seek the read
            // would start at the end and get nothing.
            stream.Seek(0);
            var buffer = new Windows.Storage.Streams.Buffer(64);
            await stream.ReadAsync(buffer, buffer.Capacity, InputStreamOptions.None);
            Console.WriteLine($"{file.Name} ({file.ContentType}) read back: {string.Join(" ", buffer.ToArray())}");
            file.Close();

            Console.WriteLine($"Video profiles: {string.Join(", ", new Profile().InBuiltVideoProfiles.Keys.OrderBy(k => k))}");
        }
    }
}
