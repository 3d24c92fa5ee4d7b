using System;
using Windows.Media.Editing;

namespace Vine.Models
{
    /// <summary>
    /// A clip of a recording: a span of a video file (FileStartTime to FileEndTime) and the part of it kept
    /// (EditStartTime to EditEndTime, counted from the span's start), all in 100 ns ticks.
    /// </summary>
    public class RecordingClipModel
    {
        public long FileStartTime { get; set; }

        public long FileEndTime { get; set; }

        public long EditStartTime { get; set; }

        public long EditEndTime { get; set; }

        /// <summary>
        /// The length of the whole video file.
        /// </summary>
        public long VideoFileDuration { get; set; }

        public string VideoFilePath { get; set; }

        /// <summary>
        /// A still of the clip's last frame.
        /// </summary>
        public string GhostFilePath { get; set; }

        /// <summary>
        /// Trims a clip of the whole video file down to the kept part of this clip.
        /// </summary>
        public MediaClip ToMediaClip(MediaClip clip)
        {
            clip.TrimTimeFromStart = TimeSpan.FromTicks(FileStartTime + EditStartTime);
            clip.TrimTimeFromEnd = TimeSpan.FromTicks(Math.Max(0, VideoFileDuration - (FileStartTime + EditEndTime)));
            return clip;
        }
    }
}
