/*
 * Checks AppInfo and the string extensions Translate, ToUnicode and SetClipboard by setting
 * platform values and reading them back through the toolkit. The Collection attribute puts these
 * tests in one xUnit collection with ConverterTests. Tests in one collection run one at a time, so
 * neither class sees the other's edits to shared static platform state.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using dalnefen.Toolkit.Uwp;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation.Metadata;
using Windows.System.Profile;
using Xunit;

namespace Toolkit.Tests
{
    [Collection("Platform state")]
    public class AppTests
    {
        [Fact]
        public void AppInfoReadsThePlatform()
        {
            var info = AnalyticsInfo.VersionInfo;
            // The version info is one shared static object, so its values are saved here and
            // restored in finally for later tests.
            var (family, version) = (info.DeviceFamily, info.DeviceFamilyVersion);
            try
            {
                info.DeviceFamily = "Windows.Mobile";
                Assert.Equal(DeviceFamily.Mobile, AppInfo.CurrentDeviceFamily);
                info.DeviceFamily = "Windows.Desktop";
                Assert.Equal(DeviceFamily.Desktop, AppInfo.CurrentDeviceFamily);
                info.DeviceFamily = "Windows.Xbox";
                Assert.Equal(DeviceFamily.Xbox, AppInfo.CurrentDeviceFamily);
                // Any family other than Mobile, Desktop and Xbox comes back as Other.
                info.DeviceFamily = "Windows.IoT";
                Assert.Equal(DeviceFamily.Other, AppInfo.CurrentDeviceFamily);

                // Fields are packed 16 bits each: 10 × 2^48 = 2814749767106560, plus 19041 in the
                // lowest field, gives this number, which reads back as 10.0.0.19041.
                info.DeviceFamilyVersion = "2814749767125601";
                Assert.Equal("10.0.0.19041", AppInfo.OSVersion);
                info.DeviceFamilyVersion = "ten";
                // Text that is not a number makes OSVersion throw rather than fall back to a
                // default.
                Assert.Throws<FormatException>(() => AppInfo.OSVersion);
            }
            finally
            {
                (info.DeviceFamily, info.DeviceFamilyVersion) = (family, version);
            }

            var entry = Assembly.GetEntryAssembly().GetName().Version;
            Assert.Equal($"v{entry.Major}.{entry.Minor}.{entry.Build}.{entry.Revision}", AppInfo.PackageVersion);

            // A version equal to or below the present one passes and one above it fails, so the
            // check is "at least".
            var present = ApiInformation.PresentContracts["Windows.Foundation.UniversalApiContract"];
            Assert.True(AppInfo.ApiContractNumberPresent(present));
            Assert.True(AppInfo.ApiContractNumberPresent(1));
            Assert.False(AppInfo.ApiContractNumberPresent((ushort)(present + 1)));
        }

        [Fact]
        public void ToUnicodeGivesTheCharacter()
        {
            Assert.Equal("龵", "9FB5".ToUnicode());
        }

        [Fact]
        public void TranslateReadsResources()
        {
            Assert.Equal("Hello from the tests", "Greeting".Translate());
            Assert.Equal("Missing", "Missing".Translate());
            Assert.Equal(string.Empty, "".Translate());
            Assert.Equal(string.Empty, ((string)null).Translate());
        }

        [Fact]
        public async Task SetClipboardHoldsText()
        {
            "some text".SetClipboard();

            Assert.Equal("some text", await Clipboard.GetContent().GetTextAsync());
        }
    }
}
