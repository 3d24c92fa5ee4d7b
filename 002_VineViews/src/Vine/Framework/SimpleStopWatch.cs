using System.Diagnostics;

namespace Vine.Framework
{
    /// <summary>
    /// Measures the time since it was last started, in TimeSpan ticks (100 ns).
    /// </summary>
    public class SimpleStopWatch
    {
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// Starts again from zero.
        /// </summary>
        public void Start()
        {
            _stopwatch.Restart();
        }

        public long ElapsedTicks
        {
            get { return _stopwatch.Elapsed.Ticks; }
        }
    }
}
