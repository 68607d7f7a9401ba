/*
 * Static helpers that report the running device family, whether a given UniversalApiContract
 * version is available, and the OS and app package versions as dotted strings. Each property reads
 * the platform values again on every access, and nothing is cached.
 */
using System;
using Windows.ApplicationModel;
using Windows.Foundation.Metadata;
using Windows.System.Profile;

namespace dalnefen.Toolkit.Uwp
{
    public class AppInfo
    {
        public static DeviceFamily CurrentDeviceFamily
        {
            get
            {
                // Any device family string other than the three matched here yields Other.
                if (AnalyticsInfo.VersionInfo.DeviceFamily == "Windows.Mobile")
                    return DeviceFamily.Mobile;

                if (AnalyticsInfo.VersionInfo.DeviceFamily == "Windows.Desktop")
                    return DeviceFamily.Desktop;

                if (AnalyticsInfo.VersionInfo.DeviceFamily == "Windows.Xbox")
                    return DeviceFamily.Xbox;

                return DeviceFamily.Other;
            }
        }

        public static bool ApiContractNumberPresent(ushort version) => ApiInformation.IsApiContractPresent("Windows.Foundation.UniversalApiContract", version);

        public static string OSVersion
        {
            get
            {
                // DeviceFamilyVersion is a decimal string of a 64-bit value that packs four 16-bit
                // fields with major in the top bits; for example 0x000A000047BA0000 gives
                // 10.0.18362.0.
                var v = ulong.Parse(AnalyticsInfo.VersionInfo.DeviceFamilyVersion);

                var major = (v & 0xFFFF000000000000L) >> 48;

                var minor = (v & 0x0000FFFF00000000L) >> 32;

                var build = (v & 0x00000000FFFF0000L) >> 16;

                var revision = v & 0x000000000000FFFFL;

                return $"{major}.{minor}.{build}.{revision}";
            }
        }

        public static string PackageVersion
        {
            get
            {
                var v = Package.Current.Id.Version;

                return $"v{v.Major}.{v.Minor}.{v.Build}.{v.Revision}";
            }
        }
    }
}
