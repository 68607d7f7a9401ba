/*
 * Publishes lookup tables for transcoding: short lowercase format names map to factories for the
 * platform's built-in audio and video encoding profiles, and quality names map to the matching
 * quality enum values. A caller picks a format key and a quality key and invokes the factory with
 * that quality. Every property getter builds a fresh dictionary on each access, so changes made to
 * a returned dictionary do not persist.
 */
using System;
using System.Collections.Generic;
using Windows.Media.MediaProperties;

namespace dalnefen.Toolkit.Uwp.Transcoder
{
    /// <summary>
    /// Holds the string helper that turns factory method names into profile keys.
    /// </summary>
    public static class ProfileEx
    {
        /// <summary>
        /// Removes every occurrence of "Create", not just a leading one, then lowercases, so
        /// "CreateMp3" becomes "mp3".
        /// </summary>
        public static string Create(this string str) => str.Replace("Create", string.Empty).ToLower();
    }

    /// <summary>
    /// Instances hold no state, so any instance returns identical tables.
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// https://docs.microsoft.com/en-us/windows/uwp/audio-video-camera/supported-codecs#audio-decoders-and-encoders
        /// </summary>
        public Dictionary<string, Func<AudioEncodingQuality, MediaEncodingProfile>> InBuiltAudioProfiles
        {
            // Produces the keys "alac", "flac", "m4a", "mp3", "wav" and "wma".
            get
            {
                var profiles = new Dictionary<string, Func<AudioEncodingQuality, MediaEncodingProfile>>();

                profiles[ProfileEx.Create("CreateAlac")] = (q) =>
                {
                    // Any exception from the platform factory is swallowed and turned into null,
                    // so callers must check the factory result for null before transcoding.
                    try { return MediaEncodingProfile.CreateAlac(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateFlac")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateFlac(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateM4a")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateM4a(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateMp3")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateMp3(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateWav")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateWav(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateWma")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateWma(q); } catch (Exception) { return null; }
                };
                return profiles;
            }
        }

        /// <summary>
        /// https://docs.microsoft.com/en-us/windows/uwp/audio-video-camera/supported-codecs#video-decoders-and-encoders
        /// </summary>
        public Dictionary<string, Func<VideoEncodingQuality, MediaEncodingProfile>> InBuiltVideoProfiles
        {
            // Produces the keys "avi", "hevc", "mp4" and "wmv".
            get
            {
                var profiles = new Dictionary<string, Func<VideoEncodingQuality, MediaEncodingProfile>>();

                profiles[ProfileEx.Create("CreateAvi")] = (q) =>
                {
                    // Same null-on-failure rule as the audio factories.
                    try { return MediaEncodingProfile.CreateAvi(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateHevc")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateHevc(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateMp4")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateMp4(q); } catch (Exception) { return null; }
                };

                profiles[ProfileEx.Create("CreateWmv")] = (q) =>
                {
                    try { return MediaEncodingProfile.CreateWmv(q); } catch (Exception) { return null; }
                };
                return profiles;
            }
        }

        /// <summary>
        /// Keys keep the enum member casing, such as "High"; the default string comparer is
        /// case-sensitive, so "high" is not found.
        /// </summary>
        public Dictionary<string, AudioEncodingQuality> InBuiltAudioEncodingQualities => new Dictionary<string, AudioEncodingQuality>()
        {
            [nameof(AudioEncodingQuality.High)] = AudioEncodingQuality.High,
            [nameof(AudioEncodingQuality.Medium)] = AudioEncodingQuality.Medium,
            [nameof(AudioEncodingQuality.Low)] = AudioEncodingQuality.Low
        };

        /// <summary>
        /// Keys are the enum member names such as "HD1080p" or "Uhd2160p", again case-sensitive,
        /// and this dictionary is also rebuilt on every read.
        /// </summary>
        public Dictionary<string, VideoEncodingQuality> InBuiltVideoEncodingQualities => new Dictionary<string, VideoEncodingQuality>()
        {
            [nameof(VideoEncodingQuality.HD1080p)] = VideoEncodingQuality.HD1080p,
            [nameof(VideoEncodingQuality.HD720p)] = VideoEncodingQuality.HD720p,
            [nameof(VideoEncodingQuality.Ntsc)] = VideoEncodingQuality.Ntsc,
            [nameof(VideoEncodingQuality.Pal)] = VideoEncodingQuality.Pal,
            [nameof(VideoEncodingQuality.Qvga)] = VideoEncodingQuality.Qvga,
            [nameof(VideoEncodingQuality.Uhd2160p)] = VideoEncodingQuality.Uhd2160p,
            [nameof(VideoEncodingQuality.Uhd4320p)] = VideoEncodingQuality.Uhd4320p,
            [nameof(VideoEncodingQuality.Vga)] = VideoEncodingQuality.Vga,
            [nameof(VideoEncodingQuality.Wvga)] = VideoEncodingQuality.Wvga,
        };
    }
}
