namespace Vine.Models
{
    /// <summary>
    /// What the capture view hands its preview.
    /// </summary>
    public class PreviewCaptureParams
    {
        public ReplyVmParameters VMParameters { get; set; }

        public bool IsMessageTabDefault { get; set; }

        /// <summary>
        /// The path of the recorded video file, or null.
        /// </summary>
        public string FullCaptureVideoFile { get; set; }
    }
}
