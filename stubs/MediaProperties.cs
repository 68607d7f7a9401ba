// Stand-in for the Windows platform's encoding profiles (Windows.Media.MediaProperties): no encoder; a profile records its format.
using System;

namespace Windows.Media.MediaProperties
{
    public enum AudioEncodingQuality
    {
        Auto,
        High,
        Medium,
        Low
    }

    public enum VideoEncodingQuality
    {
        Auto,
        HD1080p,
        HD720p,
        Wvga,
        Ntsc,
        Pal,
        Vga,
        Qvga,
        Uhd2160p,
        Uhd4320p
    }

    public class ContainerEncodingProperties
    {
        public string Subtype { get; internal set; }
    }

    public class MediaEncodingProfile
    {
        public ContainerEncodingProperties Container { get; } = new ContainerEncodingProperties();

        public static MediaEncodingProfile CreateAlac(AudioEncodingQuality quality) => Create("ALAC", quality);
        public static MediaEncodingProfile CreateFlac(AudioEncodingQuality quality) => Create("FLAC", quality);
        public static MediaEncodingProfile CreateM4a(AudioEncodingQuality quality) => Create("M4A", quality);
        public static MediaEncodingProfile CreateMp3(AudioEncodingQuality quality) => Create("MP3", quality);
        public static MediaEncodingProfile CreateWav(AudioEncodingQuality quality) => Create("WAV", quality);
        public static MediaEncodingProfile CreateWma(AudioEncodingQuality quality) => Create("WMA", quality);
        public static MediaEncodingProfile CreateAvi(VideoEncodingQuality quality) => Create("AVI", quality);
        public static MediaEncodingProfile CreateHevc(VideoEncodingQuality quality) => Create("HEVC", quality);
        public static MediaEncodingProfile CreateMp4(VideoEncodingQuality quality) => Create("MP4", quality);
        public static MediaEncodingProfile CreateWmv(VideoEncodingQuality quality) => Create("WMV", quality);

        private static MediaEncodingProfile Create<TQuality>(string format, TQuality quality) where TQuality : struct, Enum
        {
            if (!Enum.IsDefined(quality))
                throw new ArgumentOutOfRangeException(nameof(quality));
            // Only the container subtype is set; the platform's profiles also carry audio and
            // video encoding properties, which this one lacks.
            var profile = new MediaEncodingProfile();
            profile.Container.Subtype = format;
            return profile;
        }
    }
}
