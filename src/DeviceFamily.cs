/*
 * Device kinds reported by AppInfo.CurrentDeviceFamily; any unlisted family maps to Other.
 */
namespace dalnefen.Toolkit.Uwp
{
    public enum DeviceFamily
    {
        Mobile,
        Desktop,
        Xbox,
        Other
    }
}
