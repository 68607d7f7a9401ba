// Stand-in for the Windows platform's app model (Windows.ApplicationModel, Windows.System.Profile) on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.Foundation;

namespace Windows.ApplicationModel
{
    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }

    public class PackageId
    {
        public PackageVersion Version { get; internal set; }
    }

    /// <summary>
    /// The app's package is its entry assembly.
    /// </summary>
    public class Package
    {
        public static Package Current { get; } = new Package();

        private Package()
        {
            var version = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(0, 0, 0, 0);
            Id.Version = new PackageVersion
            {
                Major = (ushort)version.Major,
                Minor = (ushort)version.Minor,
                Build = (ushort)version.Build,
                Revision = (ushort)version.Revision
            };
        }

        public PackageId Id { get; } = new PackageId();
    }
}

namespace Windows.ApplicationModel.Resources
{
    /// <summary>
    /// Reads Strings/&lt;language&gt;/Resources.resw under the app's folder, for the UI culture or else the first found.
    /// </summary>
    public class ResourceLoader
    {
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public ResourceLoader()
        {
            try
            {
                var root = Path.Combine(AppContext.BaseDirectory, "Strings");
                var file = Path.Combine(root, CultureInfo.CurrentUICulture.Name, "Resources.resw");
                if (!File.Exists(file))
                    file = Directory.Exists(root) ? Directory.GetFiles(root, "Resources.resw", SearchOption.AllDirectories).FirstOrDefault() : null;
                if (file == null)
                    return;
                foreach (var data in XDocument.Load(file).Root.Elements("data"))
                    _strings[(string)data.Attribute("name")] = (string)data.Element("value") ?? string.Empty;
            }
            catch (Exception)
            {
                // An unreadable file leaves every string empty, as a missing one does.
            }
        }

        public string GetString(string resource) => _strings.TryGetValue(resource, out var value) ? value : string.Empty;
    }
}

namespace Windows.ApplicationModel.DataTransfer
{
    public class DataPackage
    {
        internal string Text { get; private set; }

        public void SetText(string value) => Text = value;
    }

    public class DataPackageView
    {
        private readonly string _text;

        internal DataPackageView(string text)
        {
            _text = text;
        }

        public IAsyncOperation<string> GetTextAsync() => Task.FromResult(_text).AsAsyncOperation();
    }

    /// <summary>
    /// Held in this process.
    /// </summary>
    public static class Clipboard
    {
        private static DataPackage _content;

        public static void SetContent(DataPackage content) => _content = content;

        public static DataPackageView GetContent() => new DataPackageView(_content?.Text);
    }
}

namespace Windows.System.Profile
{
    public class AnalyticsVersionInfo
    {
        /// <summary>
        /// These properties are settable here, and DeviceFamily defaults to Windows.Desktop, unlike
        /// the platform, whose properties are read-only and report the real device.
        /// </summary>
        public string DeviceFamily { get; set; } = "Windows.Desktop";

        /// <summary>
        /// The running OS's version, its four fields packed 16 bits each, highest first, as decimal text.
        /// </summary>
        public string DeviceFamilyVersion { get; set; } = Pack(Environment.OSVersion.Version);

        private static string Pack(Version version)
        {
            ulong packed = 0;
            foreach (var field in new[] { version.Major, version.Minor, version.Build, version.Revision })
                packed = (packed << 16) | (uint)(Math.Max(field, 0) & 0xFFFF);
            return packed.ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class AnalyticsInfo
    {
        public static AnalyticsVersionInfo VersionInfo { get; } = new AnalyticsVersionInfo();
    }
}
